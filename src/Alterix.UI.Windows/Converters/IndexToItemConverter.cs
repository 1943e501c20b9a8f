/*
 * Two WPF binding converters for comparison results. IndexToItemConverter reads an index, a shown
 * item and the full list. It updates the first list entry whose Type matches the shown item, then
 * returns the shown item. ZScoreToColorConverter maps a z-score to a brush by its distance from
 * zero. Neither supports converting back.
 */
using Alterix.UI.Windows.Models;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Alterix.UI.Windows.Converters
{
    public class IndexToItemConverter: IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var shownItem = values[1] as SelectableItem<ComparisonResultItem>;

            int idx;
            // values[0] is formatted to text and then parsed, so a boxed int and a numeric string
            // both work; for example, 3 or "3" gives idx 3.
            if (int.TryParse(string.Format("{0}",values[0]), out idx) && shownItem != null && values[2] is System.Collections.ObjectModel.ObservableCollection<SelectableItem<ComparisonResultItem>>)
            {
                var list = (System.Collections.ObjectModel.ObservableCollection<SelectableItem<ComparisonResultItem>>)values[2];
                if (list.Any())
                {
                    var item = list.First(m => m.Value.Type == shownItem.Value.Type);
                    // The same idx selects from Values, Centiles and ZScores, which are read as
                    // parallel arrays.
                    item.Value.Value = item.Value.Values[idx];
                    item.Value.Centile = item.Value.Centiles[idx];
                    item.Value.ZScore = item.Value.ZScores[idx];
                }
            }
            return shownItem;
        }

        public object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class ZScoreToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var score = value as double?;
            if (score == null)
                return Brushes.Transparent;
            else
            {
                // The new element is not in any visual tree, so FindResource resolves from
                // application resources.
                var resource = new FrameworkElement();
                // Both bounds are inclusive: 1.0 is green, 1.5 is orange and -2.5 is red.
                if (score >= -1 && score <= 1)
                    return resource.FindResource("ScoreGreen") as Brush;
                else if (score >= -2 && score <= 2)
                    return resource.FindResource("ScoreOrange") as Brush;
                else
                    return resource.FindResource("ScoreRed") as Brush;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
