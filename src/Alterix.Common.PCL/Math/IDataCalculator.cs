namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// Builds reference tables: the value of a measure at a centile or a z-score, the inverse of
    /// an engine's score.
    /// </summary>
    public interface IDataCalculator
    {
        decimal ComputeStandardForCentile(Centile centile, double ga, Gender gender, MeasureType type);

        decimal ComputeStandardForZScore(ZScore zScore, double ga, Gender gender, MeasureType type);
    }
}
