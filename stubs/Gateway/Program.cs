// A stand-in for the gateway device (see Gateway): serves the gateway of <folder>/gateway.json to a phone whose http_proxy
// setting it prints, until it is stopped.
// Usage: dotnet run --project stubs/Gateway -- <folder> [port]
using System;
using System.IO;
using System.Threading;

namespace QuanoLin.Gateway
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("Usage: dotnet run --project stubs/Gateway -- <folder> [port]");
                return 2;
            }
            var gateway = new Gateway(Directory.CreateDirectory(args[0]).FullName);
            using (var server = new GatewayServer(gateway, args.Length > 1 ? int.Parse(args[1]) : 0))
            {
                // the phone's network setting that leads its plain HTTP here, and the access point it can join
                Console.WriteLine("http_proxy=" + server.ProxyAddress + "   access point: " + gateway.AccessPoint);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
