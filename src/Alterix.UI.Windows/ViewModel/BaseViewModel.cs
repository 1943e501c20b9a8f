/*
 * Gives derived view models an XmlLanguage matching the current culture for views to bind, setting
 * it at construction and again whenever a CultureChangeMessage arrives through the injected
 * messenger.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Alterix.UI.Windows.Messages;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Alterix.UI.Windows.ViewModel
{
    public abstract class BaseViewModel : ViewModelBase
    {
        private XmlLanguage _language;

        protected BaseViewModel(IMessenger messenger)
            : base(messenger)
        {
            // Runs before any derived constructor body, so overrides must not rely on derived
            // fields being set.
            RefreshCultureOnView();

            MessengerInstance.Register<CultureChangeMessage>(this, CultureHasChanged);
        }

        public XmlLanguage ControlLanguage
        {
            get { return _language; }
            // MvvmLight's Set raises PropertyChanged only when the value differs.
            set { Set(() => ControlLanguage, ref _language, value); }
        }

        protected virtual void RefreshCultureOnView()
        {
            // Reads the calling thread's culture, for example "en-US".
            ControlLanguage = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
        }

        protected virtual void CultureHasChanged(CultureChangeMessage message)
        {
            RefreshCultureOnView();
        }
    }
}
