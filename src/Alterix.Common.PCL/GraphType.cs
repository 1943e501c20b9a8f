namespace Alterix.Common.PCL
{
    /// <summary>
    /// One chart per measure. The names ending in "ForAge" and AbdomenCircumference are the same
    /// seven graphs under other names.
    /// </summary>
    public enum GraphType
    {
        BirthWeight,
        Length,
        HeadCircumference,
        BiparietalDiameter,
        OccipitofrontalDiameter,
        AbdominalCircumference,
        FemurLength,

        WeightForAge = BirthWeight,
        LengthForAge = Length,
        HeadCAForAge = HeadCircumference,
        BDForAge = BiparietalDiameter,
        OFDForAge = OccipitofrontalDiameter,
        AbdCForAge = AbdominalCircumference,
        AbdomenCircumference = AbdominalCircumference,
        FemurLengthForAge = FemurLength
    }
}
