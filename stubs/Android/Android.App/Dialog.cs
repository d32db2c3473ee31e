// Stand-in for Android.App.Dialog and AlertDialog (Android platform): a window over the activity; shown dialogs are
// listed in QuanoLin.AndroidStandIn.Host.OpenDialogs so the phone can print and answer them.
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using QuanoLin.AndroidStandIn;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private Window m_window;
        private bool m_created;
        private bool m_cancelable = true;
        private IDialogInterfaceOnCancelListener m_cancelListener;

        public Dialog(Context context)
        {
            Context = context;
        }

        /// <summary>
        /// This stub ignores the theme id, while Android styles the dialog with that theme.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context)
        {
        }

        public Context Context { get; }

        public Window Window
        {
            get { return m_window ?? (m_window = new Window(Context)); }
        }

        public LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(Context); }
        }

        public bool IsShowing { get; private set; }

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public void SetContentView(int layoutResID)
        {
            Window.SetContentView(LayoutInflater, layoutResID);
        }

        public void SetContentView(View view)
        {
            Window.SetContentView(view);
        }

        public View FindViewById(int id)
        {
            return Window.DecorView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public void SetCancelable(bool flag)
        {
            m_cancelable = flag;
        }

        /// <summary>
        /// This stub ignores the flag; on Android a true value makes a touch outside the dialog's
        /// window cancel the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
        {
            m_cancelListener = listener;
        }

        public void Show()
        {
            EnsureCreated();
            if (IsShowing)
            {
                if (!Host.OpenDialogs.Contains(this))
                {
                    Host.OpenDialogs.Add(this);
                }
                return;
            }
            IsShowing = true;
            Host.OpenDialogs.Add(this);
            OnStart();
        }

        /// <summary>Calls OnCreate the first time (Show does; an activity's managed dialog is created before it is prepared).</summary>
        internal void EnsureCreated()
        {
            if (!m_created)
            {
                m_created = true;
                OnCreate(null);
            }
        }

        public void Hide()
        {
            Host.OpenDialogs.Remove(this);
        }

        public void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }
            IsShowing = false;
            Host.OpenDialogs.Remove(this);
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Cancel()
        {
            m_cancelListener?.OnCancel(this);
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>The back key: cancels the dialog when it is cancelable.</summary>
        public virtual void OnBackPressed()
        {
            if (m_cancelable)
            {
                Cancel();
            }
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }
    }

    public class AlertDialog : Dialog
    {
        public AlertDialog(Context context) : base(context)
        {
        }

        protected AlertDialog(Context context, int themeResId) : base(context, themeResId)
        {
        }
    }
}
