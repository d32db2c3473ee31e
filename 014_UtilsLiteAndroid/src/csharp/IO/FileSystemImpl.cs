/*
 * Turns paths into IFileInfo objects backed by FileInfoImpl, either for a single path or by
 * walking a folder's files that match a search pattern, optionally through all subfolders.
 */
namespace UtilsLite.IO {

  using System.Collections.Generic;
  using System.IO;

  using UtilsLite.Diagnostics;

  public class FileSystem : IFileSystem {

    public IFileInfo GetFileInfo(string filePath) {

      Check.That<PreCondition>()
        .WithId("710102000826")
        .IsNotNullOrEmpty(filePath, trim: true);

      return new FileInfoImpl(new FileInfo(filePath));
    }

    /// <summary>
    /// Because this is an iterator, the precondition checks run only when enumeration starts, not
    /// when the method is called, and each file is wrapped lazily as it is yielded.
    /// </summary>
    public IEnumerable<IFileInfo> EnumerateFiles(string folderPath, bool recursive, string searchPattern) {

      Check.That<PreCondition>()
        .WithId("710102000827")
        .IsNotNullOrEmpty(folderPath);

      Check.That<PreCondition>()
        .WithId("710102000828")
        .IsTrue(Directory.Exists(folderPath));

      Check.That<PreCondition>()
        .WithId("710102000829")
        .IsNotNullOrEmpty(searchPattern, trim: true);

      foreach(var x in new DirectoryInfo(folderPath).EnumerateFiles(searchPattern, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)) {
        yield return new FileInfoImpl(x);
      }
    }
  }
}
