using System.Windows;

namespace Alterix.UI.Windows
{
    /// <summary>
    /// The main window: the menu, the help panel and the compare panel.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
