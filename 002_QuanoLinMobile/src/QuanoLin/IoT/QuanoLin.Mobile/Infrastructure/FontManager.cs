/*
 * Holds the process-wide font manager. The setter rejects null, but the getter returns null until
 * a value has been assigned.
 */
namespace QuanoLin.Mobile.Infrastructure
{
    using UtilsLite.Diagnostics;

    public static class FontManager
    {
        public static IFontManager Current
        {
            get
            {
                return ms_current;
            }

            set
            {
                Check.That<PreCondition>().WithId("710201001314").IsNotNull(value);
                ms_current = value;
            }
        }

        private static IFontManager ms_current;
    }
}
