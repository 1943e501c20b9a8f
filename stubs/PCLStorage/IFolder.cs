// Replaces the PCLStorage package, which is not served: only what Alterix.Common.PCL calls.
using System.Threading.Tasks;

namespace PCLStorage
{
    public interface IFolder
    {
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
    }
}
