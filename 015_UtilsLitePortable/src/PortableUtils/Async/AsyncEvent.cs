/*
 * Lets subscribers add and remove asynchronous handlers on a list held by reference, the same list
 * an AsyncEventSource creates and snapshots when signalling. Both sides lock that list object, so
 * changes and snapshots never interleave.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UtilsLite.Diagnostics;

namespace UtilsLite
{
  public class AsyncEvent<TEvent> : IAsyncEvent<TEvent>
  {
    internal AsyncEvent(List<System.Func<object, TEvent, Task>> subscribers)
    {
      Check
        .That<PreCondition>()
        .WithId("171123053348")
        .IsNotNull(subscribers);

      m_subscribers = subscribers;
    }

    public void Register(System.Func<object, TEvent, Task> subscriber)
    {
      Check
        .That<PreCondition>()
        .WithId("171123054321")
        .IsNotNull(subscriber);

      lock (m_subscribers)
      {
        m_subscribers.Add(subscriber);
      }
    }

    public void Unregister(System.Func<object, TEvent, Task> subscriber)
    {
      Check
        .That<PreCondition>()
        .WithId("171123054637")
        .IsNotNull(subscriber);

      lock (m_subscribers)
      {
        // List.Remove drops only the first equal delegate, so a handler registered twice stays
        // registered once; a handler never added is ignored.
        m_subscribers.Remove(subscriber);
      }
    }

    private readonly List<System.Func<object, TEvent, Task>> m_subscribers;
  }
}
