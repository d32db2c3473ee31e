/*
 * Adds to the base view model a private registry of commands keyed by TCmdId, exposed through
 * Commands, and makes subclasses implement Refresh.
 */
namespace QuanoLin.Mobile.Presentation {
	using UtilsLite;
	using UtilsLite.Diagnostics;

	public abstract class ViewModelBase<TCmdId> : ViewModelBase,
	                                              IViewModel<TCmdId>
	{
		private readonly CommandRegistry<TCmdId> m_cmdRegistry = new CommandRegistry<TCmdId>();
		public abstract void Refresh();

		#region Implementation of IViewModelBase<TCmdId>

		public CommandRegistry<TCmdId> Commands {
			get { return m_cmdRegistry; }
		}

		#endregion
	}
}
