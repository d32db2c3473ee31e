/*
 * Shows a themed wait dialog with an optional message and lets the Back key cancel a
 * caller-supplied token source. Instances come only from the static Create, which wraps the
 * context in the wait style and turns off cancelable and outside-touch dismissal. OnCreate
 * inflates the wait layout and fills its text view only when a message exists.
 */
using System.Threading;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Infrastructure
{
    internal class WaitDialog : AlertDialog {
        private readonly string m_msg;
        private readonly CancellationTokenSource m_cancellationTokenSource;

        private WaitDialog(Context context, string msg, CancellationTokenSource cancellationTokenSource) : base(context) {
            Check.That<PreCondition>().WithId("710201001335").IsNotNull(context);
            m_msg = msg;
            m_cancellationTokenSource = cancellationTokenSource;
        }

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.WaitDialog_Layout);
            
            // A null or blank message keeps whatever text the layout defines.
            if (!m_msg.IsNullOrBlank())
            {
                var tv = FindViewById<TextView>(Resource.Id.WaitDialog_TextView);
                tv.Text = m_msg;
            }
        }

        internal static WaitDialog Create(Context context, CancellationTokenSource cancellationTokenSource, string msg)
        {
            Check.That<PreCondition>().WithId("710201001336").IsNotNull(context);
            context = new ContextThemeWrapper(context, Resource.Style.WaitDialog);
            var ret = new WaitDialog(context, msg, cancellationTokenSource);
            ret.SetCancelable(false);
            ret.SetCanceledOnTouchOutside(false);
            return ret;
        }

        public override void OnBackPressed() {
            // With no token source, the cancel is skipped and only the base handling runs.
            m_cancellationTokenSource?.Cancel();
            base.OnBackPressed();
        }
    }
}
