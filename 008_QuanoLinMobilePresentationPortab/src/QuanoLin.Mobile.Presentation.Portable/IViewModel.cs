/*
 * Every view model can refresh, and the generic form also exposes its CommandRegistry keyed by
 * command id.
 */
namespace QuanoLin.Mobile.Presentation
{
    public interface IViewModel { void Refresh(); }

    public interface IViewModel<TCmdId> : IViewModel
    {
        CommandRegistry<TCmdId> Commands { get; }
    }
}
