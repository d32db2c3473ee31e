using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// Registers a gateway to the signed-in user in the cloud.
    /// </summary>
    public interface IGwRegistrationProxyAdapter
    {
        Task<IResultInfo<Null>> Register(GwRegistrationRequestDTO request, string appId, CancellationToken cancellationToken);
    }
}
