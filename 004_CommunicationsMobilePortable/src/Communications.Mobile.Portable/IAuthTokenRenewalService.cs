/*
 * Contract for trying to renew a token for a user name, asynchronously and with cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuanoLin.Mobile.Communications
{
    public interface
    IAuthTokenRenewalService
    {
        Task<String>
        TryRenewAsync(String userName, CancellationToken cancellationToken);
    }
}
