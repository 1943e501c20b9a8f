using MathNet.Numerics.Distributions;

namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// A reference model where each measure is normal, or normal on the natural-log scale, with a
    /// mean and SD given as formulas of age in weeks. A measure without a formula has mean and SD
    /// 0, so it has no score.
    /// </summary>
    public abstract class NormalCalculatorEngine : ICalculatorEngine
    {
        /// <summary>
        /// The mean, on the log scale for a measure where IsLogScale is true.
        /// </summary>
        public abstract double GetMean(double ga, Gender gender, MeasureType type);

        /// <summary>
        /// The standard deviation, on the same scale as the mean.
        /// </summary>
        public abstract double GetStandardDeviation(double ga, Gender gender, MeasureType type);

        protected abstract bool IsLogScale(MeasureType type);

        public double ComputeZScore(double value, double ga, Gender gender, MeasureType type)
        {
            var y = IsLogScale(type) ? System.Math.Log(value) : value;
            return (y - GetMean(ga, gender, type)) / GetStandardDeviation(ga, gender, type);
        }

        public double ComputeCentile(double value, double ga, Gender gender, MeasureType type)
        {
            return Normal.CDF(0, 1, ComputeZScore(value, ga, gender, type)) * 100;
        }

        /// <summary>
        /// The value of the measure at a z-score: the inverse of ComputeZScore.
        /// </summary>
        public double ComputeValue(double z, double ga, Gender gender, MeasureType type)
        {
            var y = GetMean(ga, gender, type) + z * GetStandardDeviation(ga, gender, type);
            return IsLogScale(type) ? System.Math.Exp(y) : y;
        }

        /// <summary>
        /// The sex term of the formulas: 1 for Male, 0 otherwise.
        /// </summary>
        protected static int Sex(Gender gender)
        {
            return gender == Gender.Male ? 1 : 0;
        }
    }
}
