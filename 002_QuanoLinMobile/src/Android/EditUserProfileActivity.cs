/*
 * Lets the signed-in user view and edit their account profile. OnCreate binds the form fields, and
 * the first start that passes the connectivity check fetches the account through AccountProxy and
 * fills the fields. On save the handler trims the entered values, validates them, and sends them
 * back through the same proxy. Both network calls run under a wait dialog that shares the call's
 * cancellation token source. Every failure ends in an info or error message and the activity stays
 * open. AppState supplies the gateway id, auth token, user name and demo flag that gate and
 * parameterize these calls.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Widget;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Infrastructure;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using Android.Views;
using Android.Content.PM;

namespace QuanoLin.Mobile
{
    [Activity(
        Theme = "@style/Theme.Default",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class EditUserProfileActivity : QuanoLin.Mobile.Infrastructure.FragmentActivityBase
    {
        /// <summary>
        /// Account service used both by the load in OnStart and by the update on save; each call
        /// passes AppState.AuthToken and a fresh cancellation token.
        /// </summary>
        public readonly Injectable<IAccountProxy> AccountProxy =
            new Injectable<IAccountProxy>();
        private TextView m_txtUserMail;
        private EditText m_txtSecMail;
        private EditText m_txtName;
        private EditText m_txtSurname;
        private EditText m_txtPhoneNumber;
        private EditText m_txtMobilePhoneNumber;
        /// <summary>
        /// Set only after the connectivity check passes, so a start that fails that check tries
        /// again on the next OnStart. Once loading has begun, later starts, such as returning from
        /// another screen, do not reload and so do not overwrite the user's edits.
        /// </summary>
        private bool m_runOnce;
        /// <summary>
        /// Holds the account as loaded in OnStart; save builds a new AccountDTO from the fields
        /// instead of changing this one.
        /// </summary>
        private AccountDTO m_account;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // A blank gateway id is treated as the app having been killed and restarted by
            // Android. Finishing inside OnCreate makes Android skip OnStart, so the unbound fields
            // are never touched on this path.
            if (AppState.CurrentGatewayId.IsNullOrBlank())
            {
                Logger.WriteWarning("App was killed by Android");
                this.Finish();
                return;
            }

            SetContentView(Resource.Layout.layout_edit_user_profile);

            var linMain = FindViewById<LinearLayout>(Resource.Id.lin_main);
            // Applies the app typeface to every view under the root layout; it must run after
            // SetContentView so the inflated children exist.
            FontManager.SetTypefaceRecursive(linMain);

            m_txtUserMail = FindViewById<TextView>(Resource.Id.txt_edit_user_profile_mail);
            // Cleared until OnStart fills it from AppState.UserName; it is a TextView, not an
            // EditText, so the user name is shown but never read back on save.
            m_txtUserMail.Text = string.Empty;
            m_txtSecMail = FindViewById<EditText>(Resource.Id.txt_edit_user_profile_senmail);
            m_txtName = FindViewById<EditText>(Resource.Id.txt_edit_user_profile_name);
            m_txtSurname = FindViewById<EditText>(Resource.Id.txt_edit_user_profile_surname);
            m_txtPhoneNumber = FindViewById<EditText>(Resource.Id.txt_edit_user_profile_number);
            m_txtMobilePhoneNumber = FindViewById<EditText>(Resource.Id.txt_edit_user_profile_mobile);

            var backButton = FindViewById<Android.Widget.ImageView>(Resource.Id.title_back_btn);
            backButton.Click += delegate
            {
                OnBackPressed();
            };

            var btnSave = FindViewById<Button>(Resource.Id.btn_edit_user_profile_save);
            btnSave.Click += _Handle_Save_Click;
        }

        protected override async void OnStart()
        {
            base.OnStart();
            if (m_runOnce)
                return;
            // Demo mode skips the connectivity check. Without a connection the user gets a message
            // and m_runOnce stays false, so the load is retried on the next start.
            if (!AppState.DemoMode && !ConnectivityChecker.IsInternetReachable())
            {
                MessageBox.ShowInfo(
                    this,
                    Resources.GetString(Resource.String.message_no_tkhi),
                    null);
                return;
            }
            m_runOnce = true;
            var ctSource = new CancellationTokenSource();
            // The wait dialog gets the same token source that is passed to the proxy. The using
            // block disposes what ShowWait returns on every path, including the early return and
            // each catch.
            using (MessageBox.ShowWait(
                this,
                ctSource,
                null))
            {
                try
                {
                    var meResult = await AccountProxy.Value.GetMyAccount(AppState.AuthToken, ctSource.Token);
                    // A failed result leaves the fields empty and m_account null; m_runOnce is
                    // already true, so later starts do not retry.
                    if (!meResult.Success)
                    {
                        MessageBox.ShowError(this, Resources.GetString(Resource.String.message_update_profile_error_error), null);
                        return;
                    }

                    m_account = meResult.Result;

                    // Update UX
                    m_txtUserMail.Text = AppState.UserName;
                    m_txtSecMail.Text = m_account.SecondaryEmail;
                    m_txtName.Text = m_account.FirstName;
                    m_txtSurname.Text = m_account.LastName;
                    m_txtPhoneNumber.Text = m_account.Phone;
                    m_txtMobilePhoneNumber.Text = m_account.MobilePhone;
                }
                catch (InternetUnreachableException)
                {
                    // A connection lost during the call gets the same no-connection message as the
                    // pre-check above.
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.message_no_tkhi), null);
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.status_message_request_canceled_msg), null);
                }
                catch (Exception ex)
                {
                    // Any other failure is handed to ExceptionManager before the generic error is
                    // shown; this catch must stay last so the two specific catches above can match
                    // first.
                    ExceptionManager.Manage(ex);
                    MessageBox.ShowError(this, Resources.GetString(Resource.String.message_update_profile_error_error), null);
                }
            }
        }

        private async void _Handle_Save_Click(object sender, EventArgs e)
        {
            // Values are trimmed before validation and sending, so " Ann " is sent as "Ann" and a
            // field holding only spaces becomes empty.
            var account = new AccountDTO
            {
                FirstName = m_txtName.Text.Trim(),
                LastName = m_txtSurname.Text.Trim(),
                SecondaryEmail = m_txtSecMail.Text.Trim(),
                Phone = m_txtPhoneNumber.Text.Trim(),
                MobilePhone = m_txtMobilePhoneNumber.Text.Trim()
            };

            // A validation failure has already shown its own message; returning here skips the
            // wait dialog and the network call.
            if (!_Validate(account))
                return;

            var ctSource = new CancellationTokenSource();
            using (MessageBox.ShowWait(
                this,
                ctSource,
                null))
            {
                try
                {
                    // Save has no m_runOnce gate and no connectivity pre-check, so each tap sends
                    // a request, and a missing connection is reported only through the
                    // InternetUnreachableException catch.
                    var setResult = await AccountProxy.Value.UpdateMyAccount(AppState.AuthToken, account, ctSource.Token);
                    if (!setResult.Success)
                    {
                        MessageBox.ShowError(this, Resources.GetString(Resource.String.message_update_profile_error_error), null);
                        return;
                    }
                    // Update UX
                    m_txtUserMail.Text = AppState.UserName;
                    // After a successful update the fields are rewritten with the trimmed values
                    // that were sent, so spaces the user typed around them disappear; m_account is
                    // left unchanged.
                    m_txtSecMail.Text = account.SecondaryEmail;
                    m_txtName.Text = account.FirstName;
                    m_txtSurname.Text = account.LastName;
                    m_txtPhoneNumber.Text = account.Phone;
                    m_txtMobilePhoneNumber.Text = account.MobilePhone;
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.message_no_tkhi), null);
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.status_message_request_canceled_msg), null);
                }
                catch (Exception ex)
                {
                    ExceptionManager.Manage(ex);
                    MessageBox.ShowError(this, Resources.GetString(Resource.String.message_update_profile_error_error), null);
                }
            }
        }

        /// <summary>
        /// Checks the fields in order and stops at the first failure, showing exactly one message
        /// and returning false. First and last name are required. Secondary email, phone and mobile
        /// phone may be blank, but a non-blank value must pass EmailHelper or PhoneNumberHelper.
        /// Example: first name "Ann", blank surname and an invalid phone show only the surname
        /// message.
        /// </summary>
        private bool _Validate(AccountDTO account)
        {
            if (account.FirstName.IsNullOrBlank())
            {
                MessageBox.ShowInfo(
                this,
                Resources.GetString(Resource.String.message_firstname_empty_error),
                null);
                return false;
            }
            if (account.LastName.IsNullOrBlank())
            {
                MessageBox.ShowInfo(
                this,
                Resources.GetString(Resource.String.message_surname_empty_error),
                null);
                return false;
            }
            if (!account.SecondaryEmail.IsNullOrBlank())
            {
                if (!EmailHelper.IsValid(account.SecondaryEmail))
                {
                    MessageBox.ShowInfo(
                        this,
                        Resources.GetString(Resource.String.message_premail_format_error),
                        null);
                    return false;
                }
            }
            // Same rule as the email check, written as one condition; short-circuit && means
            // PhoneNumberHelper is never called for a blank phone.
            if (!account.Phone.IsNullOrBlank() && !PhoneNumberHelper.IsValid(account.Phone))
            {
                MessageBox.ShowInfo(
                    this,
                    Resources.GetString(Resource.String.message_phone_number_format_error),
                    null);
                return false;
            }
            if (!account.MobilePhone.IsNullOrBlank())
            {
                if (!PhoneNumberHelper.IsValid(account.MobilePhone))
                {
                    MessageBox.ShowInfo(
                        this,
                        Resources.GetString(Resource.String.message_mobile_phone_format_error),
                        null);
                    return false;
                }
            }

            return true;
        }
    }
}
