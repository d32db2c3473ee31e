/*
 * Holds a token string and the user name it belongs to, and names the HTTP header it is sent under
 * through HttpHeader. It can replace its token in place through a renewal service. Because renewal
 * changes the instance itself, every holder of the same AuthToken object sees the renewed value
 * afterwards.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Communications
{
    public class AuthToken : DiagnosableObject
    {
        public const string InvalidUserName = "NotInitialized@fake.com";

        /// <summary>
        /// Shared instance with an empty value and InvalidUserName as its user, so None is never
        /// Authenticated.
        /// </summary>
        private static readonly AuthToken ms_none = new AuthToken(null);

        private string m_value;
        private readonly string m_usr;

        public AuthToken(string value, string usr)
            : this(value)
        {
            Check.That<PreCondition>().WithId("150918143302").IsNotNullOrEmpty(usr, true);

            // The chained constructor has already set m_value the same way; m_usr here replaces
            // the InvalidUserName placeholder it stored.
            m_value = value ?? string.Empty;
            m_usr = usr;
        }

        private AuthToken(string value)
        {
            m_value = value ?? string.Empty;
            m_usr = InvalidUserName;
        }

        public string Value
        {
            get { return m_value; }
        }

        public bool Authenticated
        {
            get { return !m_value.IsNullOrBlank(true); }
        }

        public static AuthToken None
        {
            get { return ms_none; }
        }

        public virtual string HttpHeader
        {
            get { return "ar.authToken"; }
        }

        public string UserName
        {
            get { return m_usr.EmptyIfNull(); }
        }

        public override string ToString()
        {
            return m_value;
        }

        public static implicit operator string (AuthToken source)
        {
            if (source == null)
                return null;
            return source.Value;
        }

        public async Task<bool> TryRenewAsync(IAuthTokenRenewalService renewalService, CancellationToken cancellationToken)
        {
            var newValueMaybe = await renewalService.TryRenewAsync(m_usr, cancellationToken);
            // A blank answer counts as failure and keeps the old value, so a failed renewal never
            // leaves the token empty.
            if (newValueMaybe.IsNullOrBlank(true))
                return false;

            m_value = newValueMaybe;
            return true;
        }

        public Task<bool> TryRenewAsync(LazyInjectable<IAuthTokenRenewalService> renewalService, CancellationToken cancellationToken)
            => TryRenewAsync(renewalService._, cancellationToken);
    }
}
