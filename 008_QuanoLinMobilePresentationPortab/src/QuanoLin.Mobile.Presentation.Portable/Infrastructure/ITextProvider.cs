/*
 * Supplies one text, the unit of measure, through a method.
 */
namespace QuanoLin.Mobile.Presentation.Infrastructure
{
    public interface ITextProvider
    {
        string UnitOfMeasure();
    }
}
