/*
 * A named geographic entry whose Id is an untyped object.
 */
namespace QuanoLin.Mobile.Presentation.Site
{
    public interface IGeonameItem
    {
        string Name { get; }

        object Id { get; }
    }
}
