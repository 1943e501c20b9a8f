// Replaces the PCLStorage package, which is not served: only what Alterix.Common.PCL calls,
// done over System.IO.
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    /// <summary>
    /// A file at a path of the local file system.
    /// </summary>
    public class FileSystemFile : IFile
    {
        private readonly string _path;

        public FileSystemFile(string path)
        {
            _path = path;
        }

        public Task<Stream> OpenAsync(FileAccess fileAccess)
        {
            return Task.FromResult<Stream>(File.OpenRead(_path));
        }

        public Task WriteAllTextAsync(string contents)
        {
            File.WriteAllText(_path, contents);
            return Task.FromResult(0);
        }
    }
}
