namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// Postnatal growth of preterm infants, 27 to 64 weeks postmenstrual age: weight and length are
    /// normal on the log scale, head circumference is normal.
    /// </summary>
    public class PretermCalculatorEngine : NormalCalculatorEngine
    {
        public override double GetMean(double ga, Gender gender, MeasureType type)
        {
            switch (type)
            {
                case MeasureType.Weight:
                    // At ga 40, the part before the sex term is 2.591277 − 0.0731 − 1.3761 ≈
                    // 1.1422, a log-scale value.
                    return 2.591277 - 0.01155 * System.Math.Pow(ga, 0.5) - 2201.705 * System.Math.Pow(ga, -2.0) + 0.0911639 * Sex(gender);
                case MeasureType.Length:
                    return 4.136244 - 547.0018 * System.Math.Pow(ga, -2.0) + 0.0026066 * ga + 0.0314961 * Sex(gender);
                case MeasureType.HeadCircumference:
                    return 55.53617 - 852.0059 * System.Math.Pow(ga, -1.0) + 0.7957903 * Sex(gender);
                default:
                    return 0;
            }
        }

        public override double GetStandardDeviation(double ga, Gender gender, MeasureType type)
        {
            switch (type)
            {
                case MeasureType.Weight:
                    // Both ga terms share 1/ga², so the result is 0.1470 + (505.92 − 140.06·ln
                    // ga)/ga²; at 40 that is 0.1470 − 10.74/1600 ≈ 0.1403.
                    return 0.1470258 + 505.92394 * System.Math.Pow(ga, -2.0) - 140.0576 * System.Math.Pow(ga, -2.0) * System.Math.Log(ga);
                case MeasureType.Length:
                    return 0.050489 + 310.44761 * System.Math.Pow(ga, -2.0) - 90.0742 * System.Math.Pow(ga, -2.0) * System.Math.Log(ga);
                case MeasureType.HeadCircumference:
                    // At ga 40 this gives 3.0582 + 2.4438 − 4.5141 ≈ 0.988 cm.
                    return 3.0582292 + 3910.05 * System.Math.Pow(ga, -2.0) - 180.5625 * System.Math.Pow(ga, -1.0);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Only weight and length use log-scale parameters here; head circumference stays linear.
        /// </summary>
        protected override bool IsLogScale(MeasureType type)
        {
            return type == MeasureType.Weight || type == MeasureType.Length;
        }
    }
}
