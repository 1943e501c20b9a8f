// Replaces the PCLStorage package, which is not served: only what Alterix.Common.PCL calls,
// done over System.IO.
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    /// <summary>
    /// A folder at a path of the local file system.
    /// </summary>
    public class FileSystemFolder : IFolder
    {
        private readonly string _path;

        public FileSystemFolder(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Creates an empty file in this folder, replacing one of that name.
        /// </summary>
        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
        {
            var path = Path.Combine(_path, desiredName);
            File.WriteAllText(path, string.Empty);
            return Task.FromResult<IFile>(new FileSystemFile(path));
        }
    }
}
