/*
 * Extension methods for AsyncOperationBase: a cancellation test that tolerates null, and fluent
 * setters for RunDelay that validate their input and return the same instance for chaining.
 */
using System;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Core.Operations
{
	public static class AsyncOperationHelper
	{
		/// <summary>
		/// A null operation counts as not cancelled, so loops can test it without a separate null
		/// check.
		/// </summary>
		public static bool CancelNotRequested(this AsyncOperationBase self)
		{
			return self == null || !self.CancelRequested;
		}

		public static T WithRunDelay<T>(this T self, TimeSpan delay) where T : AsyncOperationBase
		{
			Check.That<PreCondition>().WithId("170619165241").IsNotNull(self).WithId("170619165257").IsTrue(delay >= TimeSpan.Zero);
			self.RunDelay = delay;
			return self;
		}

		public static T WithRunDelay<T>(this T self, Int32 millisecs) where T : AsyncOperationBase
		{
			Check.That<PreCondition>().WithId("170619165537").IsNotNull(self).WithId("170619165541").IsTrue(millisecs >= 0);
			self.RunDelay = TimeSpan.FromMilliseconds(millisecs);
			return self;
		}

		public static T WithDefaultRunDelay<T>(this T self) where T : AsyncOperationBase
		{
			Check.That<PreCondition>().WithId("170619165533").IsNotNull(self);
			// The default delay is 3000 ms, that is, three seconds.
			return self.WithRunDelay(3000);
		}
	}
}
