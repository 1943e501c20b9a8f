// Replaces the PCLStorage package, which is not served: only what Alterix.Common.PCL calls.
namespace PCLStorage
{
    public enum FileAccess
    {
        Read
    }
}
