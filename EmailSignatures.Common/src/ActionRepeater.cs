/*
 * Retries an action while a caller-supplied predicate accepts each exception it throws. With
 * repeatTimes N the loop makes at most N+1 attempts, so the default of 1 gives two. A rejected
 * exception is rethrown at once with its stack intact. If every attempt fails with accepted
 * exceptions, the last one is thrown from here with a new stack trace.
 */
using System;
using System.Threading.Tasks;

namespace EmailSignatures.Common
{
	public class ActionRepeater
	{
		private readonly Func<Exception, bool> m_exceptionHandler;
		private readonly int m_repeatTimes;

		public ActionRepeater(Func<Exception, bool> exceptionHandler, int repeatTimes = 1)
		{
			m_exceptionHandler = exceptionHandler;
			m_repeatTimes = repeatTimes;
		}

		public void Execute(Action func)
		{
			C2Common.Ensure.ParamNotNull(func, "func");

			Exception lastException = null;
			for(int i = 0; i <= m_repeatTimes; ++i)
			{
				try
				{
					func.Invoke();
				}
				catch(Exception e)
				{
					lastException = e;
					if(!m_exceptionHandler(e))
						throw;
					continue;
				}
				return;
			}
			throw lastException;
		}

		/// <summary>
		/// Same retry scheme for asynchronous work. func is called again for each attempt, so each
		/// retry awaits a fresh task.
		/// </summary>
		public async Task ExecuteAsync(Func<Task> func)
		{
			Exception lastException = null;
			for(int i = 0; i <= m_repeatTimes; ++i)
			{
				try
				{
					await func();
				}
				catch(Exception e)
				{
					lastException = e;
					if(!m_exceptionHandler(e))
						throw;
					continue;
				}
				return;
			}
			throw lastException;
		}
	}
}
