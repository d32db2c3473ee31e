namespace UtilsLite.Collections
{
    /// <summary>
    /// Chooses the item that results from two versions of the same item.
    /// </summary>
    public interface IMergePolicy<TContent, TId, TTimestamp>
    {
        IMergeableItem<TContent, TId, TTimestamp> Merge(IMergeableItem<TContent, TId, TTimestamp> left, IMergeableItem<TContent, TId, TTimestamp> right);
    }
}
