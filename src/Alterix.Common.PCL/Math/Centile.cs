namespace Alterix.Common.PCL.Math
{
    /// <summary>
    /// The centiles of the reference tables; each value is its centile.
    /// </summary>
    public enum Centile
    {
        C3 = 3,
        C5 = 5,
        C10 = 10,
        C50 = 50,
        C90 = 90,
        C95 = 95,
        C97 = 97
    }
}
