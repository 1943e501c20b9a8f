using System.Windows;

namespace Alterix.UI.Windows
{
    /// <summary>
    /// The application; App.xaml holds its resources and opens MainWindow.
    /// </summary>
    public partial class App : Application
    {
    }
}
