/*
 * Modal text-entry dialog. Callers set PromptText, call ShowDialog, then read Response, which
 * returns the text box's current contents. The OK button only closes the window, so Response also
 * holds whatever was typed when the window is closed another way.
 */
using System.Windows;
using System.Windows.Controls;

namespace EscapeFromTrashIsland {
    /// <summary>
    /// Interaction logic for WithWhatPrompt.xaml
    /// </summary>
    public partial class WithWhatPrompt : Window {
        public WithWhatPrompt() {
            InitializeComponent();
            this.textBoxResponse.Focus();
        }

        public string Response {
            get {
                return this.textBoxResponse.Text;
            }
        }

        public string PromptText {
            set {
                this.labelWithWhat.Content = value;
            }
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }
    }
}
