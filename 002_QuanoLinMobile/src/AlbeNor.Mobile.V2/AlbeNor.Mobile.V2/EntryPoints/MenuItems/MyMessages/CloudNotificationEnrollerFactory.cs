/*
 * Hands out one shared CloudNotificationEnroller built on the application context; the lock makes
 * concurrent first calls to Create agree on a single instance instead of each building its own.
 */
using QuanoLin.Mobile.Core.CloudMessages;

namespace QuanoLin.Mobile.CloudMessages
{
	public class CloudNotificationEnrollerFactory : ICloudNotificationEnrollerFactory
	{
		private readonly Android.Content.Context m_context;

		private CloudNotificationEnroller m_instance;
		private readonly object m_locker = new object();

		public CloudNotificationEnrollerFactory()
		{
			m_context = Android.App.Application.Context;
		}

		public ICloudNotificationEnroller Create()
		{
			lock (m_locker)
			{
				if (m_instance == null)
				{
					m_instance = new CloudNotificationEnroller(m_context);
				}

				return m_instance;
			}
		}
	}
}
