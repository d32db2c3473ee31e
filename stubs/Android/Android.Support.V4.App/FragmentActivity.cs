// Stand-in for Android.Support.V4.App.FragmentActivity (Android support library): an activity whose fragments
// (SupportFragmentManager) follow its lifecycle.
using Android.App;
using Android.Content.PM;
using Android.OS;
using QuanoLin.AndroidStandIn;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Activity
    {
        private FragmentManager m_supportFragmentManager;

        public FragmentManager SupportFragmentManager
        {
            get { return m_supportFragmentManager ?? (m_supportFragmentManager = new FragmentManager(this)); }
        }

        /// <summary>As on Android, fragments can be created from here on (so layouts with fragments can be set in OnCreate).</summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportFragmentManager.MoveToState(LifecycleState.Created);
        }

        /// <summary>As on Android, the fragments committed so far are added and started before the activity's own OnStart goes on.</summary>
        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.ExecutePendingTransactions();
            SupportFragmentManager.MoveToState(LifecycleState.Started);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            SupportFragmentManager.SaveInstanceState();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        internal override void OnStateChanged()
        {
            SupportFragmentManager.MoveToState(State);
        }
    }
}
