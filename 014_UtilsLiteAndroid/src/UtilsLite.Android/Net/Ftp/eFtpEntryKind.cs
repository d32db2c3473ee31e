/*
 * Marks an FTP entry as a file or directory; zero is no member.
 */
namespace UtilsLite.Net.Ftp {

public enum eFtpEntryKind {
    File=1,
    Directory=2}
}
