namespace UtilsLite.Collections
{
    /// <summary>
    /// An item that two sides may have modified, merged by an <see cref="IMergePolicy{TContent, TId, TTimestamp}"/>.
    /// </summary>
    public interface IMergeableItem<TContent, TId, TTimestamp>
    {
        TTimestamp ModifiedOn { get; }
    }
}
