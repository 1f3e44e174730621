/*
 * Polling helpers that evaluate a condition repeatedly on a thread-pool task until it is true or a
 * deadline passes. WaitFor turns a timed-out poll into a TimeoutException, and Completed returns
 * an already finished task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EmailSignatures.Common
{
    public class TaskUtils
    {
        public static Task<bool> TryWaitFor(Func<bool> func, int timeoutInMs = 1000, int checkIntervalInMs = 10)
        {
            return Task.Run(() =>
            {
                var valueOnTimeout = DateTime.Now.AddMilliseconds(timeoutInMs);
                while (true)
                {
                    var checkResult = func.Invoke();
                    // The condition runs at least once, and a last time after the deadline passes;
                    // e.g. a 1000 ms timeout with a 10 ms interval gives roughly a hundred checks,
                    // and a condition that never turns true yields false.
                    if (checkResult || valueOnTimeout < DateTime.Now)
                        return checkResult;

                    // Thread.Sleep blocks the pool thread for each interval.
                    Thread.Sleep(checkIntervalInMs);
                }
            });
        }

        public static async Task WaitFor(Func<bool> func, int timeoutInMs = 1000, int checkIntervalInMs = 10)
        {
            var wait = await TryWaitFor(func, timeoutInMs, checkIntervalInMs);
            if (!wait)
                throw new TimeoutException("TaskHelper.WaitFor timout.");
        }

        public static Task Completed()
        {
            return Task.FromResult(true);
        }
    }
}
