/*
 * Provides base fragments that set up a logger, an exception-manager proxy, a per-instance number
 * and injectable services, plus a generic variant that carries a state object through Android's
 * instance-state bundle. The generic class loads its state from the saved bundle after the base
 * view is created. It writes the state back after the base class has saved its own. Subclasses
 * reach that object through _State.
 */
using System.Threading;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using QuanoLin.Mobile.Core;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Implements an auto saved/restored fragment state
    /// </summary>
    public class FragmentBase<TState> : FragmentBase where TState : class, new()
    {
        /// <summary>
        /// Built with the runtime type's full name, so each concrete subclass passes its own name
        /// rather than a shared one.
        /// </summary>
        private readonly RestorableState<TState> m_state;


        public FragmentBase()
        {
            m_state = new RestorableState<TState>(GetType().FullName);
        }


        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Runs after the base view is created; on a first creation Android passes a null
            // savedInstanceState, and Load receives that null.
            m_state.Load(savedInstanceState);
            return view;
        }


        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Called after the base save, so the state goes into the same bundle the base class
            // has already written to.
            m_state.Save(outState);
        }


        protected TState _State
        {
            get { return m_state.Value; }
        }
    }


    public class FragmentBase : Fragment
    {
        
        private readonly LoggerProxy m_logger;

        private readonly ExceptionManagerProxy m_exceptionManager;
        private readonly int m_instanceNo;
        /// <summary>
        /// Shared by every FragmentBase subclass and raised atomically in the constructor, so the
        /// first instance gets 1, the next 2, and so on, even when fragments are created on
        /// different threads.
        /// </summary>
        private static int ms_instanceCounter;



        /// <summary>
        /// The MessageBox, AppState and FontManager properties below read these through their _
        /// member.
        /// </summary>
        public readonly Injectable<IMessageBox> InjectMessageBox = new Injectable<IMessageBox>();
        public readonly Injectable<ReadOnlyAppState> InjectAppState = new Injectable<ReadOnlyAppState>();
        public readonly Injectable<IFontManager> InjectFontManager = new Injectable<IFontManager>();


        public IMessageBox MessageBox
        {
            get { return InjectMessageBox._; }
        }

        public ReadOnlyAppState AppState
        {
            get { return InjectAppState._; }
        }

        public IFontManager FontManager
        {
            get { return InjectFontManager._; }
        }

        public FragmentBase()
        {
            m_logger = new LoggerProxy(this);
            m_exceptionManager = new ExceptionManagerProxy(GetType());

            m_instanceNo = Interlocked.Increment(ref ms_instanceCounter);
        }


        public LoggerProxy Logger
        {
            get { return m_logger; }
        }

        public ExceptionManagerProxy ExceptionManager
        {
            get { return m_exceptionManager; }
        }


        /// <summary>
        /// Returns ChildFragmentManager, so fragments managed through this property belong to this
        /// fragment rather than to its activity.
        /// </summary>
        public FragmentManager SupportFragmentManager
        {
            get { return ChildFragmentManager; }
        }

        public string PackageName
        {
            get
            {
                // Activity is null while the fragment is not attached, so this case fails the
                // precondition before Activity.PackageName is read.
                Check.That<PreCondition>().WithId("160509114027").IsNotNull(Activity);
                return Activity.PackageName;
            }
        }


        public int InstanceNo
        {
            get { return m_instanceNo; }
        }
    }
}
