/*
 * Sends analytics events to Firebase for the activity it was built with. The Firebase instance is
 * created once in the constructor and reused for each event.
 */
using Android.App;
using Android.OS;
using QuanoLin.Mobile.Core.Analitics;
using Firebase.Analytics;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Infrastructure
{
	public class FirebaseAnalitycsImpl : InjectableBase, IAnalyticsServiceImpl
	{
		private readonly Activity m_context;
		private readonly FirebaseAnalytics m_instance;

		public FirebaseAnalitycsImpl(Activity context)
		{
			Check
				.That<PreCondition>()
				.WithId("190118125614")
					.IsNotNull(context);

			m_context = context;
			m_instance = FirebaseAnalytics.GetInstance(context);
		}

		public void LogEvent(string eventName)
		{
			const string contentType = "plant";

			// Every event is logged as SelectContent: the item id is always the fixed constant,
			// and the caller's event name goes in the content type parameter.
			ActivityHelper.RunOnUiThreadIfRequired(m_context, () =>
			{
				var bundle = new Bundle();
				bundle.PutString(FirebaseAnalytics.Param.ItemId, contentType);
				bundle.PutString(FirebaseAnalytics.Param.ContentType, eventName);
				m_instance.LogEvent(FirebaseAnalytics.Event.SelectContent, bundle);
			});
		}
	}
}
