/*
 * Declares sign-in, sign-out, token creation from a login record, GDPR acceptance and session
 * notification. Most calls are cancellable and report through IResultInfo.
 */
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Entities;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;

namespace QuanoLin.Mobile.Core.Services
{
  public interface IAuthService
  {
    Task<IResultInfo<AuthToken>> SignIn(string usr, string pwd, CancellationToken cancellationToken);
    /// <summary>
    /// Unsubscribing from push notifications is on by default, and the token defaults to none.
    /// </summary>
    Task<IResultInfo<Null>> SignOut(bool unsubscribeFromPushNotifications = true, CancellationToken cancellationToken = default(CancellationToken));

    /// <summary>
    /// Returns an Option, so a token may be absent.
    /// </summary>
    Option<AuthToken> CreateAuthToken(Login login);
    Task<IResultInfo<Null>> AcceptGdprTermsAndConds(AuthToken authToken, CancellationToken cancellationToken);

    /// <summary>
    /// Returns void, so callers cannot await it or see its result.
    /// </summary>
    void NotifyNewMobileAppUserSessionIfNeeded(CancellationToken cancellationToken = default(CancellationToken));
  }
}
