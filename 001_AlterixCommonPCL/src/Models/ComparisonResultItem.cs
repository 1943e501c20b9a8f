using GalaSoft.MvvmLight;

namespace Alterix.Common.PCL.Models
{
    /// <summary>
    /// Bindable result row; Value, ZScore and Centile raise change notifications, Type does not.
    /// </summary>
    public class ComparisonResultItem : ViewModelBase
    {
        private string _value;
        public GraphType Type { get; set; }
        public string Value
        {
            get { return _value; }
            set { Set(() => Value, ref _value, value); }
        }

        /// <summary>
        /// Null means no score has been computed for this row.
        /// </summary>
        private double? _zscore;
        public double? ZScore
        {
            get { return _zscore; }
            set { Set(() => ZScore, ref _zscore, value); }
        }

        private double? _centile;
        public double? Centile
        {
            get { return _centile; }
            set { Set(() => Centile, ref _centile, value); }
        }
    }
}
