using System.Collections.Generic;

namespace UtilsLite.IO
{
    /// <summary>
    /// The files of the device.
    /// </summary>
    public interface IFileSystem
    {
        /// <summary>The files of the folder (and of its sub-folders if <paramref name="recursive"/>) that match the pattern ("*.log").</summary>
        IEnumerable<IFileInfo> EnumerateFiles(string folderPath, bool recursive, string searchPattern);
    }
}
