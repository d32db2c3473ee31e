/*
 * Shows one-button info, warning and error dialogs, two-button confirmations, toasts and wait
 * dialogs for a given Android context. Message and confirm dialogs share the m_shown flag. A call
 * made while one of them is open returns at once, and the flag is cleared only in the dialog's
 * DismissEvent handler, which also disposes the dialog and runs the caller's callbacks. Toasts use
 * their own flag, cleared by a timer, and wait dialogs use no flag. MessageBoxDialog, below, is
 * the one-button dialog; it picks its visible title by kind.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using static QuanoLin.Mobile.Infrastructure.MessageBoxDialog;

namespace QuanoLin.Mobile.Infrastructure
{
    using eKind = MessageBoxDialog.eKind;

    public class CustomMessageBox : IMessageBox
    {
        /// <summary>
        /// Set before a dialog is created and cleared at the end of its DismissEvent handler; if a
        /// dialog were never dismissed, every later message and confirm call would be dropped.
        /// </summary>
        private bool m_shown = false;
        /// <summary>
        /// Kept apart from m_shown, so a toast can appear while a dialog is open.
        /// </summary>
        private bool m_toastShown = false;

        private static readonly ExceptionManagerProxy ms_exceptionManager = new ExceptionManagerProxy(typeof(CustomMessageBox));

        #region IMessageBox Implementation

        public void ShowInfo(Context context, string msg, Action onDismiss = null)
        {
            // A dropped call shows nothing and never runs onDismiss.
            if (m_shown) return;
            m_shown = true;
            var dialog = MessageBoxDialog.Create(context, msg, eKind.Info);
            dialog.Show();
            // onDismiss runs before the flag is cleared, so a message shown from inside onDismiss
            // is dropped because m_shown is still true.
            dialog.DismissEvent += (sender, args) =>
            {
                onDismiss?.Invoke();
                dialog.Dispose();
                m_shown = false;
            };
        }


        public void ShowWarning(Context context, string msg, Action onDismiss = null)
        {
            if (m_shown) return;
            m_shown = true;
            var dialog = MessageBoxDialog.Create(context, msg, eKind.Warning);
            dialog.Show();
            dialog.DismissEvent += (sender, args) =>
            {
                onDismiss?.Invoke();
                dialog.Dispose();
                m_shown = false;
            };
        }


        public void ShowError(Context context, string msg, Action onDismiss = null)
        {
            if (m_shown) return;
            m_shown = true;
            var dialog = MessageBoxDialog.Create(context, msg, eKind.Error);
            dialog.Show();
            dialog.DismissEvent += (sender, args) =>
            {
                onDismiss?.Invoke();
                dialog.Dispose();
                m_shown = false;
            };
        }


        /// <inheritdoc/>
        public void ShowConfirm(Context context, string msg, Action onConfirm, string title, string okText, string cancelText, bool stackButtonsVertically = false)
        {
            // This overload requires title, okText and cancelText to be non-empty;
            // MyAlertDialog.Create checks them again.
            Check.That<PreCondition>().WithId("150921125315").IsNotNull(context).WithId("150921125413").IsNotNullOrEmpty(title).WithId("150921125323").IsNotNullOrEmpty(msg)
                .WithId("150921125459").IsNotNullOrEmpty(okText).WithId("150921125518").IsNotNullOrEmpty(cancelText).WithId("150921125329").IsNotNull(onConfirm);

            if (m_shown) return;
            m_shown = true;

            var dialog = MyAlertDialog.Create(context, title, msg, okText, cancelText, stackButtonsVertically);

            // Held in a variable so the same delegate can be removed on dismiss. This overload has
            // no cancel callback: a dismissal without the yes button only clears the flag.
            EventHandler handler = (sender, args) => { onConfirm();};

            dialog.OkClick += handler;

            dialog.DismissEvent += (sender, args) =>
            {
                dialog.OkClick -= handler;
                dialog.Dispose();
                m_shown = false;
            };

            // Show comes after both subscriptions, unlike the message methods, which subscribe to
            // DismissEvent after Show.
            dialog.Show();
        }

        
        /// <inheritdoc/>
        public void ShowConfirm(Context context, string msg, Action onConfirm, Action onCancel, string title, string okText, string cancelText, bool stackButtonsVertically = false)
        {
            // Only context, msg and onConfirm are checked here, but the MyAlertDialog.Create call
            // below still rejects a null or empty title, okText or cancelText.
            Check.That<PreCondition>().WithId("161219162633").IsNotNull(context).WithId("161219162637").IsNotNullOrEmpty(msg).WithId("161219162640").IsNotNull(onConfirm);

            if (m_shown) return;
            m_shown = true;

            var dialog = MyAlertDialog.Create(context, title, msg, okText, cancelText, stackButtonsVertically);

            // Captured by both lambdas. The yes button raises OkClick before dismissing, so
            // okPressed is already true when DismissEvent runs; any other dismissal leaves it
            // false.
            var okPressed = false;

            EventHandler okHandler = (sender, args) =>
            {
                okPressed = true;
                onConfirm();
            };

            dialog.OkClick += okHandler;

            dialog.DismissEvent += (sender, args) =>
            {
                dialog.OkClick -= okHandler;
                dialog.Dispose();
                // onCancel runs after the dialog is disposed and before the flag is cleared, so
                // any message or confirm it requests through this instance is dropped.
                if (!okPressed && onCancel != null)
                {
                    onCancel();
                }
                m_shown = false;
            };

            dialog.Show();
        }

        /// <inheritdoc/>
        public void ShowConfirm(Context context, string msg, Action onConfirm, Action onCancel = null)
        {
            Check.That<PreCondition>().WithId("710201001311").IsNotNull(context).WithId("710201001312").IsNotNullOrEmpty(msg).WithId("710201001313").IsNotNull(onConfirm);

            if (m_shown) return;
            m_shown = true;

            // The message-only dialog gets no title or button texts, so those come from the
            // layout.
            var dialog = MyAlertDialog.Create(context, msg);

            var okPressed = false;

            EventHandler okHandler = (sender, args) =>
            {
                okPressed = true;
                onConfirm();
            };

            dialog.OkClick += okHandler;

            dialog.DismissEvent += (sender, args) =>
            {
                dialog.OkClick -= okHandler;
                dialog.Dispose();
                if (!okPressed && onCancel != null)
                {
                    onCancel();
                }
                m_shown = false;
            };

            dialog.Show();
        }


        public void ShowToast(Context context, string msg, bool longDuration = false)
        {
            // Example with longDuration true: a toast at 0 ms sets the flag, a second call at 1000
            // ms is dropped, and a call at 4000 ms shows because the 3500 ms delay has cleared the
            // flag.
            if (m_toastShown) return;
            m_toastShown = true;
            Toast.MakeText(context, msg, longDuration ? ToastLength.Long : ToastLength.Short).Show();
            Task.Delay(longDuration ? 3500 : 2000).ContinueWith(t => m_toastShown = false);
        }

        /// <inheritdoc/>
        public IDisposable ShowWait(Context context, System.Threading.CancellationTokenSource cancellationTokenSource, string msg = null)
        {
            // Wait dialogs ignore m_shown, so one can open over a message or confirm dialog and
            // several can be open at once.
            Check.That<PreCondition>().WithId("261210181501").IsNotNull(context);

            var dialog = WaitDialog.Create(context, cancellationTokenSource, msg);

            // Show, and a cleanup that dismisses and then disposes the dialog, are handed to
            // DisposableAction; the caller keeps the returned object to close the dialog later.
            return UtilsLite.Patterns.DisposableAction.Create(dialog.Show, () =>
            {
                dialog.Dismiss();
                dialog.Dispose();
            });
        }

        #endregion

    }

    /// <summary>
    /// One-button dialog built from the MessageBox layout. Its kind decides which of three title
    /// views is visible, and its OK button only dismisses it.
    /// </summary>
    internal class MessageBoxDialog : AlertDialog
    {
        public enum eKind
        {
            Info,
            Warning,
            Error
        }

        private readonly string m_message;
        private readonly eKind m_kind;

        private MessageBoxDialog(Context context, string message, eKind kind)
            : base(context)
        {
            Check.That<PreCondition>().WithId("710201001326").IsNotNull(context);
            Check.That<PreCondition>().WithId("710201001327").IsNotNullOrEmpty(message);
            // Create does not check kind, so this is where an undefined eKind value is rejected.
            Check.That<PreCondition>().WithId("710201001328").IsTrue(EnumHelper<eKind>.Contains(kind));
            m_message = message;
             m_kind = kind;
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.MessageBox);

            var messageTextView = FindViewById<TextView>(Resource.Id.tvMessage);
            var okButton = FindViewById<Button>(Resource.Id.btYes);
            var infoTitle = FindViewById<TextView>(Resource.Id.tvAlert);
            var warningTitle = FindViewById<TextView>(Resource.Id.dialog_warning_title);
            var errorTitle = FindViewById<TextView>(Resource.Id.dialog_error_title);

            messageTextView.Text = m_message;
            // Closing is all the button does; callbacks belong to whoever handles DismissEvent.
            okButton.Click += delegate { Dismiss(); };

            FontManager.Current.SetTypeface(messageTextView);
            FontManager.Current.SetTypeface(infoTitle);
            FontManager.Current.SetTypeface(okButton);

            // Error and Warning show their own title; Info, and anything else, fall to default.
            // Example: Warning leaves only warningTitle visible.
            switch (m_kind)
            {
                case eKind.Error:
                    errorTitle.Visibility = ViewStates.Visible;
                    warningTitle.Visibility = ViewStates.Gone;
                    infoTitle.Visibility = ViewStates.Gone;
                    break;
                case eKind.Warning:
                    errorTitle.Visibility = ViewStates.Gone;
                    warningTitle.Visibility = ViewStates.Visible;
                    infoTitle.Visibility = ViewStates.Gone;
                    break;
                default:
                    errorTitle.Visibility = ViewStates.Gone;
                    warningTitle.Visibility = ViewStates.Gone;
                    infoTitle.Visibility = ViewStates.Visible;
                    break;
            }
        }

        internal static MessageBoxDialog Create(Context context, string message, eKind kind)
        {
            Check.That<PreCondition>().WithId("710201001329").IsNotNull(context);
            Check.That<PreCondition>().WithId("710201001330").IsNotNullOrEmpty(message);

            var dialog = new MessageBoxDialog(context, message, kind);

            // Enabling touch-outside cancelling after SetCancelable(false) lets a touch outside
            // close the dialog, which raises DismissEvent without the OK button being pressed.
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(true);
            return dialog;
        }
    }
}
