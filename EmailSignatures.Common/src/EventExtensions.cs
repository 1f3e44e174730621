/*
 * Null-checked invocation helpers, so raising an event with no subscribers does nothing. The
 * non-generic handler overload passes EventArgs.Empty when e is null. The delegate arrives as a
 * parameter, so the check and the call use the same snapshot.
 */
using System;

namespace EmailSignatures.Common
{
	public static class EventExtensions
	{
		public static void RaiseSafe(this EventHandler eventHandler, object sender, EventArgs e = null)
		{
			if(eventHandler != null)
				eventHandler(sender, e ?? EventArgs.Empty);
		}

		public static void RaiseSafe<T>(this EventHandler<T> eventHandler, object sender, T e)
		{
			if(eventHandler != null)
				eventHandler(sender, e);
		}

		public static void RaiseSafe(this Action action)
		{
			if(action != null)
				action();
		}
	}
}
