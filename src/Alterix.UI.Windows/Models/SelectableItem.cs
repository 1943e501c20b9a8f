/*
 * Wraps a value with display text and a bindable selection flag; only IsSelected raises change
 * notification.
 */
using GalaSoft.MvvmLight;

namespace Alterix.UI.Windows.Models
{
    public class SelectableItem<T> : ViewModelBase
    {
        public string Display { get; set; }
        public T Value { get; set; }
        private bool _isSelected = false;
        public bool IsSelected { get { return _isSelected; } set { Set(() => IsSelected, ref _isSelected, value); } }

        /// <summary>
        /// Controls that render the item without a template show the Display text.
        /// </summary>
        public override string ToString()
        {
            return Display;
        }
    }
}
