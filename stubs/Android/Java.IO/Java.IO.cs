// Stand-in for Java.IO (Xamarin.Android's Java binding): the readers DroidWebClientImpl reads a gateway answer with.
using System.IO;

namespace Java.IO
{
    public class InputStreamReader : Java.Lang.Object
    {
        public InputStreamReader(Stream stream)
        {
            Reader = new StreamReader(stream);
        }

        internal StreamReader Reader { get; }
    }

    public class BufferedReader : Java.Lang.Object
    {
        private readonly InputStreamReader m_reader;

        public BufferedReader(InputStreamReader reader, int size)
        {
            m_reader = reader;
        }

        /// <summary>The next line, or null at the end of the stream.</summary>
        public string ReadLine()
        {
            return m_reader.Reader.ReadLine();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_reader.Reader.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
