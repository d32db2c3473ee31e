/*
 * Adds EnrollNowait to any enroller. It checks that the enroller is not null, then calls Enroll
 * without waiting on or inspecting its outcome.
 */
using UtilsLite.Patterns;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Core.CloudMessages
{
    public static class CloudNotificationEnrollerHelper
    {
        public static void EnrollNowait(this ICloudNotificationEnroller self)
        {
            Check.That<PreCondition>()
                 .WithId("181207080032").IsNotNull(self);


            self.Enroll(); // fire and forget
        }
    }
}
