/*
 * A home command joins execution, its eHomeCmdId, async operation creation and a write-access
 * requirement.
 */
namespace QuanoLin.Mobile.Presentation.Home
{
    public interface IHomeCommand : ICommand<eHomeCmdId>, ICommand, IAsyncOperationFactory
	{
        bool RequiresWriteAccess { get; }
	}
}
