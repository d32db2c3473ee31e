/*
 * Routes push-notification events into MyIntentService. When Firebase refreshes the instance
 * token, the service clears the stored token and registration time on the most recent login, so
 * the enroller's three-day shortcut no longer applies. It then enqueues a REGISTRATION intent
 * carrying the new token. The broadcast receivers forward registration, message and retry
 * broadcasts, and the boot-completed broadcast, unchanged.
 */
using Android.App;
using Android.Content;
using Firebase.Iid;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.CloudMessages
{
	[Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
	public class MyFirebaseIIDService : FirebaseInstanceIdService
	{
		private readonly LazyInjectable<Entities.Repos.IDatabase> m_database = new LazyInjectable<Entities.Repos.IDatabase>();

		public override void OnTokenRefresh()
		{
			var token = FirebaseInstanceId.Instance.Token;

			// Passing our custom intent of "REGISTRATION" to the enqueueWork method.
			var intent = new Android.Content.Intent("com.google.android.c2dm.intent.REGISTRATION");
			intent.PutExtra("registration_id", token);

			var userName = m_database.Value.Logins.TryGetMostRecent()?.UserName;

			// With no stored login nothing is cleared, but the intent is still enqueued below.
			if (userName != null)
			{
				m_database.Value.Logins
					.TryUpdate(userName, x =>
					{
						x.PushNotificationsToken = null;
						x.RegisteredForPushNotificationsOn = null;
					});
			}
			MyIntentService.EnqueueWork(Application.Context, intent);
		}
	}

	/// <summary>
	/// Only senders holding this permission can deliver broadcasts here, and each filter also
	/// requires the app's package category.
	/// </summary>
	[BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND")]
	[IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new[] { "com.calvidex.velis" })]
	[IntentFilter(new[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new[] { "com.calvidex.velis" })]
	[IntentFilter(new[] { "com.google.android.gcm.intent.RETRY" }, Categories = new[] { "com.calvidex.velis" })]
	public class MyGcmBroadcastReceiver : Android.Content.BroadcastReceiver
	{
		public override void OnReceive(Android.Content.Context context, Android.Content.Intent intent)
		{
			MyIntentService.EnqueueWork(context, intent);
			SetResult(Result.Ok, null, null);
		}
	}

	[BroadcastReceiver]
	[IntentFilter(new[] { "android.intent.action.BOOT_COMPLETED" })]
	public class MyGcmBootReceiver : Android.Content.BroadcastReceiver
	{
		public override void OnReceive(Android.Content.Context context, Android.Content.Intent intent)
		{
			MyIntentService.EnqueueWork(context, intent);
			SetResult(Result.Ok, null, null);
		}
	}
}
