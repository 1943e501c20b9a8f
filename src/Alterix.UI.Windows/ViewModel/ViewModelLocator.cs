using Alterix.Common.PCL.Readers;
using Alterix.Common.PCL.Services;
using GalaSoft.MvvmLight.Messaging;

namespace Alterix.UI.Windows.ViewModel
{
    /// <summary>
    /// Creates the view models with the services they share; App.xaml holds it as "Locator".
    /// </summary>
    public class ViewModelLocator
    {
        public ViewModelLocator()
        {
            var messenger = Messenger.Default;
            Main = new MainViewModel(messenger, new LanguageService());
            Help = new HelpViewModel(messenger);
            Compare = new CompareViewModel(messenger, new ServiceProvider(new RepositoryProvider()));
        }

        public MainViewModel Main { get; }
        public HelpViewModel Help { get; }
        public CompareViewModel Compare { get; }
    }
}
