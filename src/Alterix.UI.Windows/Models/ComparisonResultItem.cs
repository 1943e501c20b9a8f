/*
 * Holds one row of comparison output for a graph type, exposing the selected value, z-score and
 * centile with change notification alongside per-row lists.
 */
using System.Collections.Generic;
using Alterix.Common.PCL;
using GalaSoft.MvvmLight;

namespace Alterix.UI.Windows.Models
{
    public class ComparisonResultItem : ViewModelBase
    {
        private string _value;
        /// <summary>
        /// Type is a plain property and raises no change notification.
        /// </summary>
        public GraphType Type { get; set; }
        public string Value
        {
            get { return _value; }
            // MvvmLight's Set raises PropertyChanged only when the new value differs, so bindings
            // refresh on real changes.
            set { Set(() => Value, ref _value, value); }
        }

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

        /// <summary>
        /// One entry per compared row, in row order; Value, ZScore and Centile show the selected one.
        /// </summary>
        public List<string> Values { get; } = new List<string>();
        public List<double?> ZScores { get; } = new List<double?>();
        public List<double?> Centiles { get; } = new List<double?>();
    }
}
