using System;
using System.Threading.Tasks;

namespace UtilsLite
{
	/// <summary>
	/// An event whose subscribers are asynchronous (see <see cref="AsyncEventSource{TEvent}"/>).
	/// </summary>
	public interface IAsyncEvent<TEvent>
	{
		void Register( Func<object, TEvent, Task> subscriber );
		void Unregister( Func<object, TEvent, Task> subscriber );
	}
}
