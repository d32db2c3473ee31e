/*
 * Adapts a System.IO.FileInfo to the IFileInfo interface by forwarding each property and Delete to
 * the wrapped instance, so callers depend on the interface rather than on FileInfo itself.
 */
namespace UtilsLite.IO {
  
  using System;
  using System.IO;

  using UtilsLite.Diagnostics;

  internal class FileInfoImpl : IFileInfo {
    private readonly FileInfo m_fileInfo;

    /// <summary>
    /// The null check runs before the field is assigned, so m_fileInfo is non-null in every
    /// constructed instance and the forwarding members need no checks of their own.
    /// </summary>
    internal FileInfoImpl(FileInfo fileInfo) {

      Check.That<PreCondition>()
        .WithId("710102000825")
        .IsNotNull(fileInfo);

      m_fileInfo = fileInfo;
    }

    public string             Name                { get { return m_fileInfo.Name; } }
    public string             DirectoryName       { get { return m_fileInfo.DirectoryName; } }
    public string             FullName            { get { return m_fileInfo.FullName; } }
    public string             Extension           { get { return m_fileInfo.Extension; } }
    public DateTime           LastWriteTimeUtc    { get { return m_fileInfo.LastWriteTimeUtc; } }
    public DateTime           LastAccessTimeUtc   { get { return m_fileInfo.LastAccessTimeUtc; } }
    public long               Length              { get { return m_fileInfo.Length; } }

    public void Delete() {
      m_fileInfo.Delete();
    }
  }
}
