/*
 * Shows a modal information window whose OK button only closes it; MainWindow opens it with
 * ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;

namespace EscapeFromTrashIsland {
    /// <summary>
    /// Interaction logic for AboutBox.xaml
    /// </summary>
    public partial class AboutBox : Window {
        public AboutBox() {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }
    }
}
