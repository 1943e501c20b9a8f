namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// Fetal reference tables: the value at z is the median plus z standard deviations.
    /// </summary>
    public class FetalDataCalculator : DataCalculator
    {
        public FetalDataCalculator(FetalCalculatorEngine engine)
            : base((z, ga, gender, type) => engine.GetMedian(ga, gender, type) + z * engine.GetStandardDeviation(ga, gender, type))
        {
        }
    }
}
