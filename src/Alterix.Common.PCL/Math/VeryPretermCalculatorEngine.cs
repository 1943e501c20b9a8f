/*
 * Gives very preterm means that depend on gestational week and the sex term. The standard
 * deviations are fixed per measure and do not change with age or sex. Weight alone is flagged as
 * log scale for the base class.
 */
namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// Very preterm newborns, 24 to 32 weeks: weight is normal on the log scale, length and head
    /// circumference are normal.
    /// </summary>
    public class VeryPretermCalculatorEngine : NormalCalculatorEngine
    {
        public override double GetMean(double ga, Gender gender, MeasureType type)
        {
            switch (type)
            {
                case MeasureType.Weight:
                    // At ga 28, 1.325911·√28 ≈ 7.0161, so the mean before the sex term is ≈ 0.0131
                    // on the log scale.
                    return -7.00303 + 1.325911 * System.Math.Pow(ga, 0.5) + 0.0571937 * Sex(gender);
                case MeasureType.Length:
                    // The mean is linear in weeks; at 28 it is 1.3076 + 35.5606 ≈ 36.87 cm before
                    // the sex term.
                    return 1.307633 + 1.270022 * ga + 0.4263885 * Sex(gender);
                case MeasureType.HeadCircumference:
                    return 0.7866522 + 0.887638 * ga + 0.2513385 * Sex(gender);
                default:
                    return 0;
            }
        }

        public override double GetStandardDeviation(double ga, Gender gender, MeasureType type)
        {
            switch (type)
            {
                case MeasureType.Weight:
                    // Each value is the square root of a fixed variance: ≈ 0.1932 here, ≈ 2.600
                    // for length and ≈ 1.560 for head circumference.
                    return System.Math.Sqrt(0.0373218);
                case MeasureType.Length:
                    return System.Math.Sqrt(6.757543);
                case MeasureType.HeadCircumference:
                    return System.Math.Sqrt(2.433481);
                default:
                    return 0;
            }
        }

        protected override bool IsLogScale(MeasureType type)
        {
            return type == MeasureType.Weight;
        }
    }
}
