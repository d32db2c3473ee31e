// A stand-in for the maker's cloud (see CloudServer and Cloud): serves the accounts and plants of <folder>/cloud.json to a
// phone whose network settings it prints, until it is stopped; the FTP server of the diagnostics takes the next port
// (or any free one) and writes the uploads under <folder>/uploads.
// Usage: dotnet run --project stubs/Cloud -- <folder> [port]
using System;
using System.IO;
using System.Threading;

namespace QuanoLin.Cloud
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("Usage: dotnet run --project stubs/Cloud -- <folder> [port]");
                return 2;
            }
            var folder = Directory.CreateDirectory(args[0]).FullName;
            var port = args.Length > 1 ? int.Parse(args[1]) : 0;
            var cloud = new Cloud(folder);
            using (var ftp = new CloudFtp(cloud.UploadsFolder, port == 0 ? 0 : port + 1))
            using (var server = new CloudServer(cloud.Answer, port))
            {
                cloud.FtpPort = ftp.Port;
                var authority = Path.Combine(folder, "cloud-authority.pem");
                File.WriteAllText(authority, server.AuthorityPem);
                // the phone's network settings: the proxy that leads to the cloud, and the authority it trusts
                Console.WriteLine("https_proxy=" + server.ProxyAddress + " SSL_CERT_FILE=" + authority);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
