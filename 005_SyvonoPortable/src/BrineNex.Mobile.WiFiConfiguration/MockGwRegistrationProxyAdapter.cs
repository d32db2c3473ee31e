using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// A registration whose outcome a tester sets (<see cref="Succeeded"/>); nothing is sent.
    /// </summary>
    public class MockGwRegistrationProxyAdapter : IGwRegistrationProxyAdapter
    {
        public bool Succeeded { get; set; } = true;

        public Task<IResultInfo<Null>> Register(GwRegistrationRequestDTO request, string appId, CancellationToken cancellationToken)
        {
            return Task.FromResult(Succeeded ? ResultInfo.Success() : ResultInfo.Failure());
        }
    }
}
