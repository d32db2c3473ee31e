namespace UtilsLite.Extensions
{
    using System.Threading.Tasks;
    using Diagnostics;

    public static class TaskExtensions
    {
        /// <summary>Lets the task run on its own; a failure goes to the <see cref="ExceptionManager"/> instead of being lost.</summary>
        public static void FireAndForget(this Task self)
        {
            self.ContinueWith(t => ExceptionManager.Manage(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
