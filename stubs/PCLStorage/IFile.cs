// Replaces the PCLStorage package, which is not served: only what Alterix.Common.PCL calls.
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    public interface IFile
    {
        Task<Stream> OpenAsync(FileAccess fileAccess);

        Task WriteAllTextAsync(string contents);
    }
}
