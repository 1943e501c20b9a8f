namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// Scores a measured value; null where there is no score.
    /// </summary>
    public interface IScoreCalculator
    {
        double? ComputeZScore(double value, double ga, Gender gender, MeasureType type);

        double? ComputeCentile(double value, double ga, Gender gender, MeasureType type);
    }
}
