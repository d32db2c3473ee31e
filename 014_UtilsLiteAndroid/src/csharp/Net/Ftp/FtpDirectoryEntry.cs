namespace UtilsLite.Net.Ftp {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading.Tasks;
  
  using UtilsLite.Diagnostics;
  using UtilsLite.Extensions;
  
  //---------------------------------------------------------------------------------------------------------
  /// <summary>
  /// Represents an FTP directory entry.
  /// </summary>
  public class FtpDirectoryEntry : FtpEntry {
  
    /// <summary>
    /// Used only for achieve a polymorphism behavior in FtpEntry.Descendants method.
    /// </summary>
    private static IEnumerable<FtpEntry> _Descendants(FtpEntry entry) {

      foreach (var child in entry.Children) {

        yield return child;

        foreach (var x in _Descendants(child)) {
          yield return x;
        }
      }
    }

    //-------------------------------------------------------------------------------------------------------
    private readonly List<FtpEntry> m_children      = new List<FtpEntry>();    private bool        m_childrenLoaded;

    internal FtpDirectoryEntry(string name, long size, string permission) : base(name, size, permission) { }

    /// <summary>
    /// Clears all directly contained FtpEntry instances.
    /// </summary>
    internal void ClearChildren() {
      m_children.Clear();
    }

    // The entry added in this method will receive the current FtpDirectoryEntry instance as its parent.
    internal void AddChild(FtpEntry entry) {

      Check.That<PreCondition>()
        .WithId("710102000856")
        .IsNotNull(entry);

      entry.SetParent(this);
      m_children.Add(entry);
    }

    // Tries to get an instance of FtpEntry (FtpDirectoryEntry or FtpFileEntry) by a path.
    // A path have to identify a sub-folder or child file.
    // The method will return an instance of FtpEntry if one was found, or NULL if no one was found.
    internal FtpEntry TryGetEntry(FtpClient ftpClient, string entryPath, bool caseSensitive) {

      Check.That<PreCondition>()
        .WithId("710102000857")
        .IsNotNullOrEmpty(entryPath, trim: true);

      Check.That<PreCondition>()
        .WithId("710102000858")
        .IsNotNull(ftpClient);

      entryPath = entryPath.Trim();

      bool        endsWithSlash = entryPath.EndsWith("/");
      var         pathElems     = entryPath.Split('/').Where(x => !x.IsNullOrBlank(trim: true)).ToArray();
      FtpDirectoryEntry   ftpDirectory = this;

      for (int i = 0; i < pathElems.Length; ++i) {

        var lastElem    = i == pathElems.Length - 1;
        var elem        = pathElems[i];

        var matches = ftpDirectory.Children
          .Where(x => x.Name.Equals(elem, 
            caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase));

        // If non-last element, it must be a directory, so let's ignore all files..
        if (!lastElem) {
          matches = matches.Where(x => x is FtpDirectoryEntry);
        }

        var rslt = matches.FirstOrDefault();

        if (rslt == null) {
          return null;
        }

        if (lastElem) {
          return endsWithSlash ? rslt as FtpDirectoryEntry : rslt;
        }
				
        ftpDirectory = (FtpDirectoryEntry)rslt;
      }

      return null;
    }

    internal async Task<FtpEntry> TryGetEntryAsync(FtpClient ftpClient, string entryPath, bool caseSensitive) {

      Check.That<PreCondition>()
        .WithId("180315120423")
        .IsNotNullOrEmpty(entryPath, trim: true);

      Check.That<PreCondition>()
        .WithId("180315120426")
        .IsNotNull(ftpClient);

      entryPath = entryPath.Trim();

      bool        endsWithSlash       = entryPath.EndsWith("/");
      var         pathElems           = entryPath.Split('/').Where(x => !x.IsNullOrBlank(trim: true)).ToArray();
      FtpDirectoryEntry   ftpDirectory    = this;

      for (int i = 0; i < pathElems.Length; ++i) {

        var lastElem    = i == pathElems.Length - 1;
        var elem        = pathElems[i];

        if(!ftpDirectory.m_childrenLoaded) {
          await ftpDirectory.LoadChildrenAsync();
        }

        var matches = ftpDirectory.Children
          .Where(x => x.Name.Equals(elem, 
            caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase));

        // If non-last element, it must be a directory, so let's ignore all files..
        if (!lastElem) {
          matches = matches.Where(x => x is FtpDirectoryEntry);
        }

        var rslt = matches.FirstOrDefault();

        if (rslt == null) {
          return null;
        }

        if (lastElem) {
          return endsWithSlash ? rslt as FtpDirectoryEntry : rslt;
        }
				
        ftpDirectory = (FtpDirectoryEntry)rslt;
      }

      return null;
    }

    /// <summary>
    /// Gets an instance of root FTP entry.
    /// </summary>
    internal static FtpDirectoryEntry Root(FtpClient ftpClient) {

      Check.That<PreCondition>()
        .WithId("710102000859")
        .IsNotNull(ftpClient);

      Check.That<PreCondition>()
        .WithId("710102000900")
        .IsTrue(!ftpClient.Disposed);

      return new FtpDirectoryEntry("/", 0, string.Empty) {
        FtpClient = ftpClient
      };
    }
        
    /// <summary>
    /// The kind of entry (Directory or File).
    /// </summary>
    public override eFtpEntryKind Kind { get { return eFtpEntryKind.Directory; }}

    /// <summary>
    /// Gets a list of all directly contained FtpEntry.
    /// </summary>
    public override IList<FtpEntry> Children {
      get {
          if (!m_childrenLoaded) {
              LoadChildren();
          }
          return m_children.AsReadOnly();
      }
    }

    /// <summary>
    /// Populates children by making a request to the remote FTP client.
    /// </summary>
    public override void LoadChildren() {

      Check.That<Invariant>()
        .WithId("710102000901")
        .IsNotNull(FtpClient);

      Check.That<Invariant>()
        .WithId("710102000902")
        .IsTrue(!FtpClient.Disposed);

      m_children.Clear();
      FtpClient.FillChildren(this, false);
      m_childrenLoaded = true;
    }

    /// <summary>
    /// Populates children by making a request to the remote FTP client.
    /// </summary>
    public override async Task LoadChildrenAsync() {

        Check.That<Invariant>()
          .WithId("710102000901")
          .IsNotNull(FtpClient);

        Check.That<Invariant>()
          .WithId("710102000902")
          .IsTrue(!FtpClient.Disposed);

        m_children.Clear();
        await FtpClient.FillChildrenAsync(this, false);
        m_childrenLoaded = true;
    }
            
    /// <summary>
    /// Gets a list of all descendants of the current FTP directory entry.
    /// </summary>
    public override IEnumerable<FtpEntry> Descendants() {
      return _Descendants(this);
    }
  }
}
