// Replaces the PCLStorage package, which is not served: only what Alterix.Common.PCL calls,
// done over System.IO.
using System.Threading.Tasks;

namespace PCLStorage
{
    /// <summary>
    /// The local file system.
    /// </summary>
    public class FileSystem
    {
        private static readonly FileSystem LocalFileSystem = new FileSystem();

        public static FileSystem Current
        {
            get { return LocalFileSystem; }
        }

        public Task<IFile> GetFileFromPathAsync(string path)
        {
            return Task.FromResult<IFile>(new FileSystemFile(path));
        }

        public Task<IFolder> GetFolderFromPathAsync(string path)
        {
            return Task.FromResult<IFolder>(new FileSystemFolder(path));
        }
    }
}
