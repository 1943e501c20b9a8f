namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// The z-scores of the reference tables; each value is its z.
    /// </summary>
    public enum ZScore
    {
        Minus3 = -3,
        Minus2 = -2,
        Minus1 = -1,
        Zero = 0,
        Plus1 = 1,
        Plus2 = 2,
        Plus3 = 3
    }
}
