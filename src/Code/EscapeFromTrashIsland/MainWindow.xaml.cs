/*
 * Hosts the game's user control and menu, and asks for a password before the window is used. Save
 * and load menu clicks go to the hosted control. The control gets a back-reference to this window,
 * which exposes EnableSaveGameMenuItem for turning the Save item on or off.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace EscapeFromTrashIsland {
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window {
        public MainWindow() {
            InitializeComponent();
            // The owner is set before the password prompt, so the hosted control can reach this
            // window once the constructor finishes.
            this.mainUserControl1.owner = this;

            WithWhatPrompt prompt = new WithWhatPrompt();
            prompt.Width = prompt.Width + 200;
            prompt.Title = "Enter password";
            prompt.PromptText = "What is the password from the previous adventure?";
            prompt.ShowDialog();
            // ToUpper makes the check case-insensitive, so any casing of the expected phrase
            // passes. A mismatch shows a message and closes the window.
            if(prompt.Response.ToUpper() != "WAU GAZINKA") {
                MessageBox.Show("WRONG!", "Loser", MessageBoxButton.OK, MessageBoxImage.Hand);
                this.Close();
            } 
        }

        public void EnableSaveGameMenuItem(bool enable) {
            // This depends on the menu layout: the first top-level item is the game menu and its
            // first child is Save. The as casts skip non-MenuItem entries without error.
            MenuItem gameMenuItem = this.menu1.Items[0] as MenuItem;
            if(gameMenuItem != null) {
                MenuItem saveGameMenuItem = gameMenuItem.Items[0] as MenuItem;
                if(saveGameMenuItem != null) {
                    saveGameMenuItem.IsEnabled = enable;
                }
            }
        }

        private void SaveMenuItem_Click(object sender, RoutedEventArgs e) {
            this.mainUserControl1.verb_save();
        }

        private void LoadMenuItem_Click(object sender, RoutedEventArgs e) {
            this.mainUserControl1.LoadGame();
        }

        private void ExitMenuItem_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void AboutMenuItem_Click(object sender, RoutedEventArgs e) {
            AboutBox box = new AboutBox();
            box.ShowDialog();
        }
    }
}
