/*
 * Wraps one login workflow result and opens the screen it leads to. The constructor looks up the
 * stored login by user name to get the first and last names. Launch, called later, reads the
 * current activity. Depending on the result, it starts the main screen, the Wi-Fi wizard, the
 * plant chooser or a communication error screen.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Contracts;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.NewWiFiConfiguration;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// The name of the signed-in user
    /// </summary>
    public class UserData
    {
        public string Name { get; set; }

        public string Surname { get; set; }
    }

    /// <summary>
    /// A sign-in of the launcher (see <see cref="LoginWorkflowExtensions.Authenticate"/>): the user and the outcome of the login
    /// workflow, which <see cref="Launch"/> turns into the screen to open, as the login screen does
    /// </summary>
    public class Authentication
    {
        private static readonly LoggerProxy ms_logger = new LoggerProxy(typeof(Authentication));

        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<MyActivityManager> ActivityManager = new Injectable<MyActivityManager>();

        private readonly LoginWorkflowResult m_loginResult;

        public Authentication(LoginWorkflowResult loginResult, string userName)
        {
            Check.That<PreCondition>().WithId("261210190201").IsNotNull(loginResult);

            m_loginResult = loginResult;

            // Database is resolved here, in the constructor, so it must be injectable by then; an
            // unknown user name gives null names.
            var login = Database._.Logins.TryGet(userName);
            UserData = new UserData { Name = login?.FirstName, Surname = login?.LastName };
        }

        public UserData UserData { get; }

        /// <summary>
        /// Opens, from the current activity (the launcher), the screen the sign-in leads to; cancelled when the launcher stopped meanwhile
        /// </summary>
        public Task<IResultInfo<ELaunchResult>> Launch(bool preventWiFiConfigWizard, CancellationToken cancellationToken, string name, string surname)
        {
            var activity = ActivityManager._.CurrentActivity;

            // Checked once, before starting anything; a cancellation after this point does not
            // stop the screen being opened.
            if (cancellationToken.IsCancellationRequested || activity == null)
            {
                return Task.FromResult<IResultInfo<ELaunchResult>>(new MutableResultInfo<ELaunchResult> { Success = false, Result = ELaunchResult.Cancelled });
            }

            // Logs the name and surname passed in, not UserData.
            ms_logger.WriteInfo("Launching {0} for {1} {2}".FormatMe(m_loginResult.Result, name, surname));

            switch (m_loginResult.Result)
            {
                case eLoginWorkflowResult.Success:
                    // Opens the main screen as root for the gateway of the login result.
                    MainActivity.StartAsRoot(activity, m_loginResult.GatewayId, Database._);
                    break;

                // This guarded case must stay above the plain NoPlants case; with the wizard
                // prevented, NoPlants goes on to the plant chooser.
                case eLoginWorkflowResult.NoPlants when !preventWiFiConfigWizard:
                    WifiConfigWizardActivity.StartMe(activity);
                    break;

                case eLoginWorkflowResult.NoPlants:
                case eLoginWorkflowResult.MultiPlant:
                case eLoginWorkflowResult.MissingPlant:
                    ChoosePlantActivity.StartMe(activity, true);
                    break;

                case eLoginWorkflowResult.GatewayOffline48H:
                    CommunicationErrorActivity.StartMe(activity, m_loginResult.GatewayId, m_loginResult.GatewaySerial, CommunicationErrorActivity.eErrorType.Offline48H);
                    break;

                case eLoginWorkflowResult.GatewayOffline:
                    CommunicationErrorActivity.StartMe(activity, m_loginResult.GatewayId, m_loginResult.GatewaySerial, CommunicationErrorActivity.eErrorType.Offline);
                    break;

                // Any result not listed above opens the server error screen.
                default:
                    CommunicationErrorActivity.StartMe(activity, m_loginResult.GatewayId, m_loginResult.GatewaySerial, CommunicationErrorActivity.eErrorType.ServerError);
                    break;
            }

            // The task is already complete when returned; its value is the default of
            // ELaunchResult, whatever screen was opened.
            return Task.FromResult(ResultInfo.Success(default(ELaunchResult)));
        }
    }
}
