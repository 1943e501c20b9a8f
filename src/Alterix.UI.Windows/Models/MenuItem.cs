/*
 * One main-menu entry for data binding. Text is fixed at construction, and IsChecked raises
 * PropertyChanged through MvvmLight's Set. Command, CommandParameter and Children are plain
 * auto-properties, so the UI is not told when they are reassigned.
 */
using System.Collections.Generic;
using System.Windows.Input;
using GalaSoft.MvvmLight;

namespace Alterix.UI.Windows.Models
{
    /// <summary>
    /// One entry of the main menu; only IsChecked notifies.
    /// </summary>
    public class MenuItem : ObservableObject
    {
        private bool _isChecked;

        public MenuItem(string text, bool isChecked)
        {
            Text = text;
            // Writing the field directly means construction raises no change notification.
            _isChecked = isChecked;
        }

        public string Text { get; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { Set(() => IsChecked, ref _isChecked, value); }
        }

        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
        public List<MenuItem> Children { get; set; }
    }
}
