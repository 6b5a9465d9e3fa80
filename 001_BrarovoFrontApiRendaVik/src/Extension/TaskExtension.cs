/*
 * Awaits a task with a time limit and throws TimeoutException if the limit passes first.
 */
using System;
using System.Threading.Tasks;
using Brarovo.Front.Api.RendaVik.Resources;

namespace Brarovo.Front.Api.RendaVik.Extension
{
    internal static class TaskExtension
    {
       internal static async Task<T> WaitAsync<T>(this Task<T> tcs, TimeSpan timeout)
        {
            Task timeoutTask = Task.Delay(timeout);

            // Losing the race does not cancel the task, which keeps running; awaiting it
            // afterwards returns its result or rethrows its exception.
            if (await Task.WhenAny(tcs, timeoutTask) == timeoutTask)
            {
                throw new TimeoutException(string.Format(Language.TimeoutAfterSeconds, timeout.TotalSeconds));
            }

            return await tcs;
        }
    }
}
