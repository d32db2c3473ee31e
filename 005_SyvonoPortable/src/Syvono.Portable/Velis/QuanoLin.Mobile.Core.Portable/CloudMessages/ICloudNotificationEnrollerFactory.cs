/*
 * Declares a factory that produces cloud notification enrollers on demand.
 */
namespace QuanoLin.Mobile.Core.CloudMessages
{
  public interface ICloudNotificationEnrollerFactory
  {
    ICloudNotificationEnroller Create();
  }
}
