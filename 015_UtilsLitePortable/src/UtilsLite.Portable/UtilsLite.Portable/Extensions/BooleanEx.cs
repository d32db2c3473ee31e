/*
 * Negates a bool as an extension method, usable at the end of a call chain.
 */
namespace UtilsLite.Extensions
{
    public static class BooleanEx
    {
        public static bool Not(this bool self)
        {
            return !self;
        }
    }
}
