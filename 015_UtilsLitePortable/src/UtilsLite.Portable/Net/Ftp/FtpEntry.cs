using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using UtilsLite.Diagnostics;

namespace UtilsLite.Net.Ftp
{
    /// <summary>
    /// A file of an FTP server, or the base of a directory (<see cref="FtpDirectoryEntry"/>), read from a line of a directory listing.
    /// </summary>
    public class FtpEntry
    {
        #region Fields

        // A line of a Unix listing: "drwxr-xr-x  2 owner group  4096 Mar  1 12:00 name" (the group may be missing).
        private static readonly Regex ms_unixLine = new Regex(
            @"^(?<permission>[\-d][rwxsStT\-]{9}\S*)\s+\d+\s+\S+\s+(?:\S+\s+)?(?<size>\d+)\s+\w{3}\s+\d{1,2}\s+(?:\d{1,2}:\d{2}|\d{4})\s+(?<name>.+)$",
            RegexOptions.CultureInvariant);

        private readonly string m_name;
        private readonly long m_size;
        private FtpDirectoryEntry m_parent;

        #endregion


        #region Life cycle

        /// <param name="permission">The permissions as listed ("-rw-r--r--"); not kept: the class gives the kind.</param>
        protected FtpEntry(string name, long size, string permission)
        {
            Check.That<PreCondition>().WithId("261210175701").IsNotNullOrEmpty(name);

            m_name = name;
            m_size = size;
        }

        #endregion


        #region Static methods

        /// <summary>
        /// The entry described by a line of a Unix directory listing (LIST): a <see cref="FtpDirectoryEntry"/> or a file;
        /// null for any other line ("total 8", ".", "..", links, blank lines).
        /// </summary>
        public static FtpEntry TryParse(string line)
        {
            if (line == null)
            {
                return null;
            }

            var match = ms_unixLine.Match(line.TrimEnd('\r'));
            if (!match.Success)
            {
                return null;
            }

            var name = match.Groups["name"].Value;
            if (name == "." || name == "..")
            {
                return null;
            }

            var permission = match.Groups["permission"].Value;
            var size = long.Parse(match.Groups["size"].Value, CultureInfo.InvariantCulture);

            return permission[0] == 'd' ? new FtpDirectoryEntry(name, size, permission) : new FtpEntry(name, size, permission);
        }

        #endregion


        #region Properties

        public string Name
        {
            get { return m_name; }
        }

        /// <summary>The size in bytes, as listed.</summary>
        public long Size
        {
            get { return m_size; }
        }

        /// <summary>The client that lists the children of the entry.</summary>
        public FtpClient FtpClient { get; internal set; }

        public virtual eFtpEntryKind Kind
        {
            get { return eFtpEntryKind.File; }
        }

        /// <summary>The entries directly contained; none for a file.</summary>
        public virtual IList<FtpEntry> Children
        {
            get { return new FtpEntry[0]; }
        }

        #endregion


        #region Methods

        /// <summary>The absolute path on the server ("/logs/today.txt").</summary>
        public string FullPath()
        {
            if (m_parent == null)
            {
                return m_name;
            }

            var parentPath = m_parent.FullPath();
            return parentPath.EndsWith("/", StringComparison.Ordinal) ? parentPath + m_name : parentPath + "/" + m_name;
        }

        /// <summary>Reads the children from the server; a file has none.</summary>
        public virtual void LoadChildren()
        {
        }

        public virtual Task LoadChildrenAsync()
        {
            return Task.CompletedTask;
        }

        public virtual IEnumerable<FtpEntry> Descendants()
        {
            return new FtpEntry[0];
        }

        internal void SetParent(FtpDirectoryEntry parent)
        {
            m_parent = parent;
        }

        #endregion
    }
}
