namespace UtilsLite
{
    /// <summary>
    /// How this build was compiled.
    /// </summary>
    public class Flags
    {
        /// <summary>
        /// True in a debug build.
        /// </summary>
        public bool Debug
        {
            get
            {
#if DEBUG
                return true;
#else
                return false;
#endif
            }
        }
    }
}
