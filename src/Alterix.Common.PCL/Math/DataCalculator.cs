using System;
using MathNet.Numerics.Distributions;

namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// A data calculator over an engine whose value at a z-score is known; a centile is turned into
    /// its z-score with the standard normal distribution.
    /// </summary>
    public abstract class DataCalculator : IDataCalculator
    {
        private readonly Func<double, double, Gender, MeasureType, double> _valueAtZScore;

        /// <param name="valueAtZScore">The value at a z-score, an age in weeks, a gender and a measure</param>
        protected DataCalculator(Func<double, double, Gender, MeasureType, double> valueAtZScore)
        {
            _valueAtZScore = valueAtZScore;
        }

        public decimal ComputeStandardForCentile(Centile centile, double ga, Gender gender, MeasureType type)
        {
            return (decimal)_valueAtZScore(Normal.InvCDF(0, 1, (int)centile / 100d), ga, gender, type);
        }

        public decimal ComputeStandardForZScore(ZScore zScore, double ga, Gender gender, MeasureType type)
        {
            return (decimal)_valueAtZScore((int)zScore, ga, gender, type);
        }
    }
}
