// Part of the stand-ins that the phone reaches over HTTP (stubs/Cloud, and stubs/Gateway, which compiles this file too): reading
// the head of a request.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace QuanoLin.Cloud
{
    internal static class HttpHead
    {
        /// <summary>A line of the request head, read a byte at a time so that the body stays in the stream</summary>
        public static string ReadLine(Stream stream)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                {
                    bytes.Add((byte)b);
                }
            }
            return b < 0 && bytes.Count == 0 ? null : Encoding.ASCII.GetString(bytes.ToArray());
        }

        /// <summary>The header lines, up to the empty one that ends the head</summary>
        public static void ReadHeaders(Stream stream, IDictionary<string, string> headers)
        {
            string line;
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                var colon = line.IndexOf(':');
                headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
        }
    }
}
