using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Contracts;
using QuanoLin.Mobile.Core;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Infrastructure
{
    public static class LoginWorkflowExtensions
    {
        private const string k_appId = "com.calvidex.velis"; // the app id the login screen signs in with (MyApplication.AppId)

        /// <summary>
        /// Signs the user of the credentials in again (as the launcher does with the last stored login): fails when there are
        /// no credentials or they are refused; else gives the outcome of the sign-in, to be launched
        /// </summary>
        public static async Task<IResultInfo<Authentication>> Authenticate(this ILoginWorkflow loginWorkflow, UserCredentials credentials)
        {
            Check.That<PreCondition>().WithId("261210190101").IsNotNull(loginWorkflow).WithId("261210190102").IsNotNull(credentials);

            if (credentials.Username.IsNullOrBlank() || credentials.Password.IsNullOrBlank())
            {
                return ResultInfo.Failure<Authentication>("no stored credentials");
            }

            var loginResult = await loginWorkflow.Login(credentials.Username, credentials.Password,
                                                        typeof(LoginWorkflowExtensions).Assembly.GetName().Version, k_appId,
                                                        CancellationToken.None);

            if (loginResult.Result == eLoginWorkflowResult.AuthFailed)
            {
                return ResultInfo.Failure<Authentication>("credentials refused");
            }

            return ResultInfo.Success(new Authentication(loginResult, credentials.Username));
        }
    }
}
