namespace UtilsLite.IO
{
    /// <summary>
    /// Appends lines to a text file (a log), which it rolls over when it gets too big.
    /// </summary>
    public interface ITxtFileAppender
    {
        void WriteLine(string line);

        /// <summary>Starts a new file at the next line.</summary>
        void ForceNewFileCreation();

        /// <summary>Writes the appended lines to the file (starting a new one first when needed).</summary>
        void Flush();
    }
}
