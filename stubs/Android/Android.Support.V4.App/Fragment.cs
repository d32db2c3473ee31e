// Stand-in for Android.Support.V4.App.Fragment and DialogFragment (Android support library): a part of a screen with
// its own lifecycle, moved along by its FragmentManager as its activity (or parent fragment) moves.
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using QuanoLin.AndroidStandIn;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        private FragmentManager m_childFragmentManager;

        public Fragment()
        {
        }

        #region State
        public FragmentActivity Activity { get; internal set; }

        public Context Context
        {
            get { return Activity; }
        }

        public Bundle Arguments { get; set; }

        public View View { get; internal set; }

        public FragmentManager FragmentManager { get; internal set; }

        public FragmentManager ChildFragmentManager
        {
            get { return m_childFragmentManager ?? (m_childFragmentManager = new FragmentManager(this)); }
        }

        public Resources Resources
        {
            get { return Resources.Shared; }
        }

        public string Tag { get; internal set; }

        /// <summary>The id of the container view it was added to (0 when it has none).</summary>
        public int Id { get; internal set; }

        public bool IsAdded
        {
            get { return FragmentManager != null; }
        }

        public bool IsResumed
        {
            get { return State == LifecycleState.Resumed; }
        }

        internal LifecycleState State { get; set; }

        /// <summary>The container its view goes in when it is known before the container is in the window (a &lt;fragment&gt;'s frame, a view pager).</summary>
        internal ViewGroup LayoutContainer { get; set; }

        internal FragmentManager ChildManagerOrNull
        {
            get { return m_childFragmentManager; }
        }
        #endregion

        public void StartActivity(Intent intent)
        {
            Activity.StartActivity(intent);
        }

        #region Lifecycle (overridables)
        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }
        #endregion

        /// <summary>Called by the manager once the view is made (a dialog fragment puts it in its dialog).</summary>
        internal virtual void OnViewMade()
        {
        }
    }

    public class DialogFragment : Fragment
    {
        public const int StyleNoTitle = 1;

        public Dialog Dialog { get; private set; }

        public bool Cancelable { get; set; } = true;

        public void SetStyle(int style, int theme)
        {
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new Dialog(Activity);
        }

        public void Show(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        /// <summary>Closes the dialog and removes the fragment.</summary>
        public void Dismiss()
        {
            Dialog?.Dismiss();
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog?.Show();
        }

        public override void OnStop()
        {
            base.OnStop();
            Dialog?.Hide();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            if (Dialog != null)
            {
                Dialog.DismissEvent -= _Handle_Dialog_DismissEvent;
                Dialog.Dismiss();
            }
        }

        internal override void OnViewMade()
        {
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(Cancelable);
            if (View != null)
            {
                Dialog.SetContentView(View);
            }
            Dialog.DismissEvent += _Handle_Dialog_DismissEvent;
        }

        private void _Handle_Dialog_DismissEvent(object sender, EventArgs e)
        {
            if (FragmentManager != null)
            {
                FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
            }
        }
    }
}
