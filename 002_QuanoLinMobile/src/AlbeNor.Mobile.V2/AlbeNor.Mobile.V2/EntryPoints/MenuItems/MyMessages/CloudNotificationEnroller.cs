/*
 * Registers the device for cloud push notifications on request. Enroll fails at once when Google
 * Play Services is unavailable. It also skips the work when the most recent login already holds a
 * non-blank token registered less than three days ago. Otherwise a background task reads the
 * Firebase instance token and enqueues a REGISTRATION intent carrying it on MyIntentService.
 * Results come back through a TaskCompletionSource, so the early exits return a task that is
 * already completed.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using QuanoLin.Mobile.Core.CloudMessages;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.CloudMessages
{
	public class CloudNotificationEnroller : InjectableBase, ICloudNotificationEnroller
	{
		private readonly Context m_context;

		public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
		public readonly Injectable<UtilsLite.IClock> Clock = new Injectable<UtilsLite.IClock>();
		public readonly Injectable<Core.AppState> AppState = new Injectable<Core.AppState>();
		public readonly Injectable<GooglePlayServicesHelper> GooglePlayServicesHelper = new Injectable<GooglePlayServicesHelper>();

		public CloudNotificationEnroller(Context context)
		{
			Check.That<PreCondition>().WithId("710201001350").IsNotNull(context);

			m_context = context;
		}

		public Task<UtilsLite.IResultInfo<UtilsLite.Null>> Enroll()
		{
			var tcs = new TaskCompletionSource<UtilsLite.IResultInfo<UtilsLite.Null>>();

			if (!GooglePlayServicesHelper._.IsGooglePlayServicesAvailable())
			{
				tcs.TrySetResult(UtilsLite.ResultInfo.Failure("Google Play Services is unavailable"));
				return tcs.Task;
			}

			var login = Database._.Logins.TryGetMostRecent();

			if (login != null && false == login.PushNotificationsToken.IsNullOrBlank(true))
			{
				// Example: a token registered two days ago gives 2 < 3 days, so Enroll reports
				// success without contacting Firebase; at four days it registers again.
				if (Clock._.UtcNow.Subtract(login.RegisteredForPushNotificationsOn.ValueOrDefault()) < TimeSpan.FromDays(3))
				{
					tcs.TrySetResult(UtilsLite.ResultInfo.Success());
					return tcs.Task;
				}
			}

			// This task is not awaited: the caller sees completion only through tcs, and the catch
			// makes sure tcs is completed even when reading the token or enqueuing fails.
			Task.Run(() =>
			{
				try
				{
					var token = Firebase.Iid.FirebaseInstanceId.Instance.Token;

					// Passing our custom intent of "REGISTRATION" to the enqueueWork method.
					var intent = new Intent("com.google.android.c2dm.intent.REGISTRATION");
					intent.PutExtra("registration_id", token);
					MyIntentService.EnqueueWork(m_context, intent);
					tcs.TrySetResult(UtilsLite.ResultInfo.Success());
				}
				catch (Exception ex)
				{
					ExceptionManager.Manage(ex);
					tcs.TrySetResult(UtilsLite.ResultInfo.Failure());
				}
			});

			return tcs.Task;
		}

		[Obsolete("Use GooglePlayServicesHelper.IsGooglePlayServicesAvailable instead")]
		public bool IsGoogleApiPresent
		{
			get { return GooglePlayServicesHelper._.IsGooglePlayServicesAvailable(); }
		}
	}
}
