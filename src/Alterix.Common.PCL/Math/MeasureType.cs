namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// The measures that the engines score.
    /// </summary>
    public enum MeasureType
    {
        Length,
        Weight,
        HeadCircumference,
        BiparietalDiameter,
        OccipitofrontalDiameter,
        AbdominalCircumference,
        FemurLength
    }
}
