/*
 * Raises an asynchronous event to handlers registered through Event, which shares this source's
 * subscriber list. Each signal works on an array snapshot, so handlers added or removed meanwhile
 * affect only later signals. Signal awaits handlers one after another, while SignalParallel starts
 * all of them and then awaits each in order. A failing handler goes to ExceptionManager.Manage and
 * is then skipped or rethrown, per the constructor flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace UtilsLite
{
  /// <summary>
  /// Implementation from
  /// http://stackoverflow.com/a/11406976
  /// </summary>
  public class AsyncEventSource<TEvent> : DiagnosableObject
    where TEvent : System.EventArgs
  {
    public AsyncEventSource(bool ignoreSubscriberExceptions = false)
    {
      m_ignoreSubscriberExceptions = ignoreSubscriberExceptions;
      m_event = new AsyncEvent<TEvent>(m_subscribers);
    }

    private IEnumerable<System.Func<object, TEvent, Task>> _TakeSnapshot()
    {
      IEnumerable<System.Func<object, TEvent, Task>> subscribers;
      lock (m_subscribers)
      {
        // The copy is taken under the lock so iteration and awaiting happen outside it; C# does
        // not allow await inside a lock block.
        subscribers = m_subscribers.ToArray();
      }

      return subscribers;
    }

    public async Task Signal(
      object sender,
      TEvent e)
    {
      Check
        .That<PreCondition>()
        .WithId("171123054105")
        .IsNotNull(sender)
        .WithId("171123054109")
        .IsNotNull(e);

      IEnumerable<System.Func<object, TEvent, Task>> subscribers = _TakeSnapshot();

      foreach (var h in subscribers)
      {
        try
        {
          await h(sender, e);
        }
        catch (System.Exception ex)
        {
          ExceptionManager.Manage(ex);
          // When exceptions are not ignored, the first failing handler ends the loop, so later
          // handlers in the snapshot never run.
          if (m_ignoreSubscriberExceptions)
            continue;

          ExceptionHelper.PreserveStackTrace(ex);
          throw;
        }
      }
    }

    public async Task SignalParallel(
      object sender,
      TEvent e)
    {
      Check
        .That<PreCondition>()
        .WithId("171123054028")
        .IsNotNull(sender)
        .WithId("171123054044")
        .IsNotNull(e);

      var tasks = new List<Task>();

      IEnumerable<System.Func<object, TEvent, Task>> subscribers = _TakeSnapshot();

      foreach (System.Func<object, TEvent, Task> h in subscribers)
      {
        try
        {
          // Catches handlers that throw synchronously before returning a task; when exceptions are
          // ignored, such a handler just contributes no task.
          Task t = h(sender, e);
          tasks.Add(t);
        }
        catch (System.Exception ex)
        {
          ExceptionManager.Manage(ex);
          if (m_ignoreSubscriberExceptions)
            continue;

          ExceptionHelper.PreserveStackTrace(ex);
          throw;
        }
      }

      // Tasks are awaited in registration order; if one throws and exceptions are not ignored, the
      // remaining tasks keep running without being awaited.
      foreach (Task task in tasks)
      {
        try
        {
          await task;
        }
        catch (System.Exception ex)
        {
          ExceptionManager.Manage(ex);

          if (m_ignoreSubscriberExceptions)
            continue;

          ExceptionHelper.PreserveStackTrace(ex);
          throw;
        }
      }
    }

    public IAsyncEvent<TEvent> Event {
      get { return m_event; }
    }

    public int SubscriberCount {
      get
      {
        lock (m_subscribers)
        {
          return m_subscribers.Count;
        }
      }
    }

    private readonly bool m_ignoreSubscriberExceptions;
    private readonly AsyncEvent<TEvent> m_event;

    private readonly List<System.Func<object, TEvent, Task>> m_subscribers =
      new List<System.Func<object, TEvent, Task>>();
  }

  /// <summary>
  /// Implementation from
  /// http://stackoverflow.com/a/11406976
  /// </summary>
  public class AsyncEventSource : AsyncEventSource<System.EventArgs>
  {
    public AsyncEventSource(bool ignoreSubscriberExceptions = false) : base(ignoreSubscriberExceptions)
    {
    }
  }
}
