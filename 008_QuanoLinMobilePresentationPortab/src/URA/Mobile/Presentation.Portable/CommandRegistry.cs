/*
 * Maps command ids to commands in a dictionary, with lookup by id and enumeration of the
 * registered commands.
 */
namespace QuanoLin.Mobile.Presentation {
	using System.Collections;
	using System.Collections.Generic;

	using UtilsLite;
	using UtilsLite.Diagnostics;
	using UtilsLite.Extensions.Linq;

	public class CommandRegistry<TCmdId> : IEnumerable<ICommand<TCmdId>>
	{
		private readonly Dictionary<TCmdId, ICommand<TCmdId>> m_cmdMap = new Dictionary<TCmdId, ICommand<TCmdId>>();
				public void Register(ICommand<TCmdId> command) {
			Check.That<PreCondition>().WithId("710201001752").IsNotNull(command);
			// Dictionary.Add throws ArgumentException if a command with the same Id is already
			// registered.
			m_cmdMap.Add(command.Id, command);
		}

		public ICommand<TCmdId> this[TCmdId id] {
			get {
				// An id that was never registered throws KeyNotFoundException.
				return m_cmdMap[id];
			}
		}

		#region Implementation of IEnumerable

		public IEnumerator<ICommand<TCmdId>> GetEnumerator() {
			return m_cmdMap.Values.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		#endregion

	}
}
