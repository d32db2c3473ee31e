using System;

namespace UtilsLite.IO
{
    /// <summary>
    /// A file found by <see cref="IFileSystem"/>.
    /// </summary>
    public interface IFileInfo
    {
        string FullName { get; }

        DateTime LastWriteTimeUtc { get; }

        void Delete();
    }
}
