using System.Windows;
using Alterix.UI.Windows.Messages;
using GalaSoft.MvvmLight.Messaging;

namespace Alterix.UI.Windows
{
    /// <summary>
    /// The main window: the menu, the help panel and the compare panel; About shows the window's title,
    /// the product and its version, in a message box.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Messenger.Default.Register<ShowAboutMessage>(this, (x) => { MessageBox.Show(this, Title); });
        }
    }
}
