namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// A reference model that scores a measured value at an age in weeks.
    /// </summary>
    public interface ICalculatorEngine
    {
        double ComputeZScore(double value, double ga, Gender gender, MeasureType type);

        /// <summary>
        /// The centile as a percentage, from 0 to 100.
        /// </summary>
        double ComputeCentile(double value, double ga, Gender gender, MeasureType type);
    }
}
