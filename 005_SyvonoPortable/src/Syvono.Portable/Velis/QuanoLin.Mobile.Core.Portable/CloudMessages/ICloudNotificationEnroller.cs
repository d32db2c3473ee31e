/*
 * Declares an asynchronous enrollment call and a flag reporting Google API presence.
 */
using System.Threading.Tasks;
using UtilsLite;

namespace QuanoLin.Mobile.Core.CloudMessages
{
  public interface ICloudNotificationEnroller
  {
    Task<IResultInfo<Null>> Enroll();
    bool IsGoogleApiPresent { get; }
  }
}
