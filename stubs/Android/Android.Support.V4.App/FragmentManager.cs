// Stand-in for Android.Support.V4.App.FragmentManager and FragmentTransaction (Android support library): the fragments
// of an activity (or of a fragment), added and removed by transactions, and moved through their lifecycle
// (OnCreate, OnCreateView, OnStart, OnResume, OnPause, OnStop, OnDestroyView, OnDestroy) as their host moves.
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using QuanoLin.AndroidStandIn;

namespace Android.Support.V4.App
{
    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity m_activity;
        private readonly Fragment m_parent;
        private readonly List<Fragment> m_fragments = new List<Fragment>();
        private readonly List<Action> m_pending = new List<Action>();
        private LifecycleState m_state;

        internal FragmentManager(FragmentActivity activity)
        {
            m_activity = activity;
        }

        /// <summary>A fragment's child manager: from the start at the state of its fragment, which it follows.</summary>
        internal FragmentManager(Fragment parent)
        {
            m_parent = parent;
            m_state = parent.State;
        }

        private FragmentActivity _Activity
        {
            get { return m_activity ?? m_parent.Activity; }
        }

        public IList<Fragment> Fragments
        {
            get { return m_fragments.ToArray(); }
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }

        public Fragment FindFragmentById(int id)
        {
            for (int i = m_fragments.Count - 1; i >= 0; i--)
            {
                if (m_fragments[i].Id == id)
                {
                    return m_fragments[i];
                }
            }
            return null;
        }

        public Fragment FindFragmentByTag(string tag)
        {
            for (int i = m_fragments.Count - 1; i >= 0; i--)
            {
                if (tag != null && m_fragments[i].Tag == tag)
                {
                    return m_fragments[i];
                }
            }
            return null;
        }

        #region Driven by the host and by transactions
        internal void MoveToState(LifecycleState state)
        {
            m_state = state;
            foreach (var fragment in m_fragments.ToArray())
            {
                _Move(fragment, state);
            }
        }

        /// <summary>A committed transaction: run on the UI thread after the current work, or before by ExecutePendingTransactions.</summary>
        internal void Enqueue(Action transaction)
        {
            m_pending.Add(transaction);
            Host.UiThread.Post(() => ExecutePendingTransactions());
        }

        /// <summary>Runs the committed transactions not run yet (FragmentActivity.OnStart does, as on Android).</summary>
        internal void ExecutePendingTransactions()
        {
            while (m_pending.Count > 0)
            {
                var transaction = m_pending[0];
                m_pending.RemoveAt(0);
                transaction();
            }
        }

        internal void SaveInstanceState()
        {
            foreach (var fragment in m_fragments.ToArray())
            {
                // The bundle is dropped once the call returns: this stub never hands saved state
                // back, while Android passes it to the recreated fragment's OnCreate and
                // OnCreateView.
                fragment.OnSaveInstanceState(new Bundle());
                fragment.ChildManagerOrNull?.SaveInstanceState();
            }
        }

        internal void Add(Fragment fragment, int containerViewId, string tag)
        {
            if (m_fragments.Contains(fragment))
            {
                throw new InvalidOperationException("Fragment already added: " + fragment.GetType().Name);
            }
            fragment.Id = containerViewId;
            fragment.Tag = tag;
            fragment.FragmentManager = this;
            fragment.Activity = _Activity;
            m_fragments.Add(fragment);
            _Move(fragment, m_state);
        }

        internal void Remove(Fragment fragment)
        {
            if (!m_fragments.Contains(fragment))
            {
                return;
            }
            _Move(fragment, LifecycleState.Initial);
            m_fragments.Remove(fragment);
            fragment.FragmentManager = null;
        }

        private void _Move(Fragment fragment, LifecycleState target)
        {
            while (fragment.State < target)
            {
                switch (fragment.State)
                {
                    case LifecycleState.Initial:
                        _Create(fragment);
                        break;
                    case LifecycleState.Created:
                        fragment.OnStart();
                        fragment.State = LifecycleState.Started;
                        break;
                    default:
                        fragment.OnResume();
                        fragment.State = LifecycleState.Resumed;
                        break;
                }
                fragment.ChildManagerOrNull?.MoveToState(fragment.State);
            }
            while (fragment.State > target)
            {
                var lower = fragment.State - 1;
                fragment.ChildManagerOrNull?.MoveToState(lower);
                switch (fragment.State)
                {
                    case LifecycleState.Resumed:
                        fragment.OnPause();
                        break;
                    case LifecycleState.Started:
                        fragment.OnStop();
                        break;
                    default:
                        _Destroy(fragment);
                        break;
                }
                fragment.State = lower;
            }
        }

        private void _Create(Fragment fragment)
        {
            fragment.OnCreate(null);

            ViewGroup container = null;
            if (fragment.Id != 0)
            {
                container = fragment.LayoutContainer ?? _FindContainer(fragment.Id);
                if (container == null)
                {
                    // This throws InvalidOperationException, while the support library throws
                    // IllegalArgumentException with a like message, so code catching the Java type
                    // does not catch it here.
                    throw new InvalidOperationException("No view found for id " + fragment.Id + " (" + Host.ResourceName("Id", fragment.Id) + ") for fragment " + fragment.GetType().Name);
                }
            }
            var view = fragment.OnCreateView(new LayoutInflater(fragment.Activity), container, null);
            fragment.View = view;
            if (view != null && container != null)
            {
                container.AddView(view);
            }
            fragment.State = LifecycleState.Created;
            fragment.OnViewMade();
        }

        private void _Destroy(Fragment fragment)
        {
            fragment.OnDestroyView();
            var view = fragment.View;
            var parent = view == null ? null : view.Parent as ViewGroup;
            if (parent != null)
            {
                parent.RemoveView(view);
            }
            fragment.View = null;
            fragment.OnDestroy();
        }

        private ViewGroup _FindContainer(int id)
        {
            if (m_parent != null)
            {
                return m_parent.View == null ? null : m_parent.View.FindViewById(id) as ViewGroup;
            }
            return m_activity.FindViewById(id) as ViewGroup;
        }
        #endregion
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager m_manager;
        private readonly List<Action> m_ops = new List<Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            m_manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            return Add(containerViewId, fragment, null);
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            m_ops.Add(() => m_manager.Add(fragment, containerViewId, tag));
            return this;
        }

        public FragmentTransaction Add(Fragment fragment, string tag)
        {
            return Add(0, fragment, tag);
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            return Replace(containerViewId, fragment, null);
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            m_ops.Add(() =>
            {
                foreach (var old in m_manager.Fragments)
                {
                    if (old.Id == containerViewId)
                    {
                        m_manager.Remove(old);
                    }
                }
                m_manager.Add(fragment, containerViewId, tag);
            });
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            m_ops.Add(() => m_manager.Remove(fragment));
            return this;
        }

        /// <summary>Like Android, the transaction runs on the UI thread after the current work.</summary>
        public int Commit()
        {
            // Nothing stops a second Commit of the same transaction here, which runs its
            // operations again; Android throws when commit is called twice.
            var ops = m_ops.ToArray();
            m_manager.Enqueue(() =>
            {
                foreach (var op in ops)
                {
                    op();
                }
            });
            // Always 0 here; Android gives the back stack entry's id, or a negative number when
            // the transaction was not added to the back stack.
            return 0;
        }

        public int CommitAllowingStateLoss()
        {
            // Same as Commit here, since Commit never checks whether the activity's state is
            // saved; on Android, Commit throws after OnSaveInstanceState and this call does not.
            return Commit();
        }

        /// <summary>Runs the transaction at once (the view pager's adapter does so).</summary>
        internal void CommitNow()
        {
            foreach (var op in m_ops)
            {
                op();
            }
        }
    }
}
