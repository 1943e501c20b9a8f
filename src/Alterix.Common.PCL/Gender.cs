namespace Alterix.Common.PCL
{
    /// <summary>
    /// Sex of the infant or fetus; NotSet where none was given or recognised.
    /// </summary>
    public enum Gender
    {
        NotSet,
        Male,
        Female
    }
}
