/*
 * Loads the help text as Markdown from a resource embedded in this assembly, chosen by the current
 * UI culture, and exposes it for display. The view starts hidden, appears on ShowHelpMessage and
 * hides on result, about and batch comparison messages. A CultureChangeMessage reloads the text in
 * the new language.
 */
using System.Reflection;
using System.Text;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Alterix.UI.Windows.Messages;
using System.Windows;
using GalaSoft.MvvmLight;
using System.IO;

namespace Alterix.UI.Windows.ViewModel
{
    public class HelpViewModel : BaseViewModel
    {
        private bool _isVisible;
        private string _markdownText;

        public HelpViewModel(IMessenger messenger) : base(messenger)
        {
            IsVisible = false;
            MessengerInstance.Register<UpdateResultMessage>(this, (x) => { IsVisible = false; });
            MessengerInstance.Register<ShowAboutMessage>(this, (x) => { IsVisible = false; });
            MessengerInstance.Register<ShowBatchComparison>(this, (x) => { IsVisible = false; });
            MessengerInstance.Register<ShowHelpMessage>(this, (x) => { IsVisible = true; });
            // A language switch reloads the text before the base handler runs.
            MessengerInstance.Register<CultureChangeMessage>(this, CultureHasChanged);
            SetHelpText();

        }

        protected override void CultureHasChanged(CultureChangeMessage message)
        {
            SetHelpText();

            base.CultureHasChanged(message);
        }

        private void SetHelpText()
        {
            var currentAssembly = typeof(HelpViewModel).GetTypeInfo().Assembly;

            var culture = Thread.CurrentThread.CurrentUICulture.Name;
            string manifestName;
            // Only exact culture names match. "pt-BR" and "es-ES" get their own file, and any
            // other name, including "pt-PT" or "es-MX", falls back to Help.md.
            switch (culture)
            {
                case "pt-BR":
                    manifestName = "Alterix.UI.Windows.Assets.HelpPt.md";
                    break;
                case "es-ES":
                    manifestName = "Alterix.UI.Windows.Assets.HelpEs.md";
                    break;
                default:
                    manifestName = "Alterix.UI.Windows.Assets.Help.md";
                    break;
            }

            using (Stream stream = currentAssembly.GetManifestResourceStream(manifestName))
            {
                // This StreamReader overload detects byte order marks, so a mark at the start of
                // the resource takes precedence over Encoding.Default.
                using (var reader = new StreamReader(stream, Encoding.Default))
                {
                    MarkdownText = reader.ReadToEnd();
                }
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                Set(() => IsVisible, ref _isVisible, value);
            }
        }
        public string MarkdownText
        {
            get { return _markdownText; }
            set
            {
                Set(() => MarkdownText, ref _markdownText, value);
            }
        }
    }
}
