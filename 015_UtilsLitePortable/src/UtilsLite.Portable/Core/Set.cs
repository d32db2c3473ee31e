namespace UtilsLite
{
    using System.Collections.Generic;

    /// <summary>A collection of distinct items.</summary>
    public class Set<T> : HashSet<T>
    {
    }
}
