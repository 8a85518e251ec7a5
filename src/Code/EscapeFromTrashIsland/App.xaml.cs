using System.Windows;

namespace EscapeFromTrashIsland {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
    }
}
