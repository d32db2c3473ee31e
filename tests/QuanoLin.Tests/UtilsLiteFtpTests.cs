/*
 * Feeds the FTP entry parser a Unix listing line by line and keeps only the lines it turns into
 * entries. The summary line, the "." and ".." entries and the symbolic link give no entry, while a
 * name with a space and a line with only one owner column still parse.
 */
using System.Linq;
using UtilsLite.Net.Ftp;
using Xunit;

namespace QuanoLin.Tests
{
    /// <summary>Part 014: the FTP client reads a directory from the text of a Unix listing, one entry a line.</summary>
    public class UtilsLiteFtpTests
    {
        [Fact]
        public void TryParse_ReadsDirectoriesAndFiles_AndSkipsTheOtherLines()
        {
            const string listing =
                "total 12\r\n" +
                "drwxr-xr-x    2 ftp      ftp          4096 Mar  1 12:00 .\r\n" +
                "drwxr-xr-x    2 ftp      ftp          4096 Mar  1 12:00 ..\r\n" +
                "drwxr-xr-x    2 ftp      ftp          4096 Mar  1 12:00 logs\r\n" +
                "-rw-r--r--    1 ftp      ftp         12345 Jan  5  2020 perf events.txt\r\n" +
                "-rw-r--r--    1 0            7 Dec 31 23:59 short.txt\r\n" +
                "lrwxrwxrwx    1 ftp      ftp             4 Mar  1 12:00 link -> logs\r\n";

            // Splitting on a trailing newline leaves an empty last line; with the other unusable
            // lines it must give null, or it would show up after the filter.
            var entries = listing.Replace("\r\n", "\n").Split('\n').Select(FtpEntry.TryParse).Where(x => x != null).ToList();

            // The whole text after the time column is the name, so "perf events.txt" keeps its
            // space.
            Assert.Equal(new[] { "logs", "perf events.txt", "short.txt" }, entries.Select(x => x.Name));
            Assert.IsType<FtpDirectoryEntry>(entries[0]);
            Assert.Equal(eFtpEntryKind.Directory, entries[0].Kind);
            Assert.Equal(eFtpEntryKind.File, entries[1].Kind);
            Assert.Equal(12345L, entries[1].Size);
            // The short line has no group column, yet its size is still read as 7.
            Assert.Equal(7L, entries[2].Size);
            // A file entry has no children.
            Assert.Empty(entries[1].Children);
        }
    }
}
