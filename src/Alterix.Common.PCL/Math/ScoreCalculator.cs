namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// Scores through an engine. Where the engine gives no finite z-score, as for a measure that it
    /// has no curve for, both the z-score and the centile are null.
    /// </summary>
    public class ScoreCalculator : IScoreCalculator
    {
        private readonly ICalculatorEngine _engine;

        public ScoreCalculator(ICalculatorEngine engine)
        {
            _engine = engine;
        }

        public double? ComputeZScore(double value, double ga, Gender gender, MeasureType type)
        {
            return Finite(_engine.ComputeZScore(value, ga, gender, type));
        }

        public double? ComputeCentile(double value, double ga, Gender gender, MeasureType type)
        {
            if (!ComputeZScore(value, ga, gender, type).HasValue)
            {
                return null;
            }

            return Finite(_engine.ComputeCentile(value, ga, gender, type));
        }

        private static double? Finite(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                return null;
            }

            return value;
        }
    }
}
