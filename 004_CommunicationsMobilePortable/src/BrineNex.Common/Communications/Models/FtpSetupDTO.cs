namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// Where the diagnostic files go: the FTP server and account the cloud hands out, read by the FTP uploader.
    /// </summary>
    public class FtpSetupDTO
    {
        public string HostName { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// The server folder the files go into, from the root ("/...").
        /// </summary>
        public string Folder { get; set; }
    }
}
