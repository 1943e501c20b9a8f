/*
 * Builds the main window's title and menu and turns menu choices into messenger broadcasts. About
 * and Help send ShowAboutMessage and ShowHelpMessage, which the other view models use to show or
 * hide themselves. Choosing a language updates the menu check marks, switches the culture and
 * broadcasts CultureChangeMessage so that translated text is rebuilt.
 */
using GalaSoft.MvvmLight.Messaging;
using Alterix.UI.Windows.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Alterix.UI.Windows.Models;
using System.Reflection;
using GalaSoft.MvvmLight.CommandWpf;
using Alterix.Common.PCL.Extensions;
using Alterix.Common.PCL.Services;
using Alterix.Common.PCL.Models;

namespace Alterix.UI.Windows.ViewModel
{
    public class MainViewModel : BaseViewModel
    {
        private string _applicationTitle;

        public MainViewModel(IMessenger messenger, ILanguageService languageService) : base(messenger)
        {
            var assembly = Assembly.GetEntryAssembly();
            // The title is the entry assembly's product title followed by its version in
            // parentheses with a "v" prefix.
            ApplicationTitle = $"{assembly.ProductTitle()} (v{assembly.Version()})";


            // The Language submenu gets one item per language from languageService, checked where
            // IsActive. Each item's text is the language name, which ChangeLanguage later matches
            // on.
            MenuOptions = new List<MenuItem>()
            {
                new MenuItem("_About", false)
                {
                    // Read once here, so this menu item keeps that one command instance; each call
                    // to the getter creates a new RelayCommand.
                    Command = ShowAbout
                },
                new MenuItem("_Language", false)
                {
                    Children = languageService.GetLanguageList().Select(l => new MenuItem(l.Name, l.IsActive)
                    {
                        Command = ChangeLanguage,
                        CommandParameter = l
                    }).ToList()
                },
                new MenuItem("_Help", false)
                {
                    Command = ShowHelp
                }
            };
        }

        public string ApplicationTitle
        {
            get
            {
                return _applicationTitle;
            }
            set
            {
                Set(() => ApplicationTitle, ref _applicationTitle, value);
            }
        }

        public List<MenuItem> MenuOptions { get; }

        public ICommand ShowAbout
        {
            get
            {
                return new RelayCommand(() =>
                {
                    MessengerInstance.Send(new ShowAboutMessage());
                });
            }
        }

        public ICommand ShowHelp
        {
            get
            {
                return new RelayCommand(() =>
                {
                    MessengerInstance.Send(new ShowHelpMessage());
                });
            }
        }
        public ICommand ChangeLanguage
        {
            get
            {
                return new RelayCommand<LanguageModel>((language) =>
                {
                    // The submenu is found by its literal text, which must match the "_Language"
                    // item built in the constructor; Single throws if none or several match.
                    var languages = MenuOptions.Single(m => m.Text == "_Language").Children;
                    languages.ForEach(n => n.IsChecked = false);
                    // Exactly one language is left checked: all are cleared, then the one whose
                    // text equals the chosen name is set.
                    languages.Single(n => n.Text == language.Name).IsChecked = true;
                    // The culture is switched before the message is sent, so every handler runs
                    // after the switch.
                    ResourceHelper.ChangeCulture(language.Culture);
                    MessengerInstance.Send(new CultureChangeMessage());
                });
            }
        }
    }

}
