using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Generic ViewPager FragmentPagerAdapter
    /// </summary>
    public class MyPagerAdapter : FragmentPagerAdapter
    {
        /// <summary>
        /// List of Fragment factories using Builder pattern
        /// </summary>
        private readonly List<Func<Fragment>> m_factories = new List<Func<Fragment>>();

        /// <summary>
        /// List of Fragment types
        /// </summary>
        private readonly List<Type> m_fragmentTypes = new List<Type>();

        /// <summary>
        /// List of fragment names
        /// </summary>
        private readonly List<string> m_fragmentNames = new List<string>();

        /// <summary>
        /// Private Constructor.
        /// </summary>
        private MyPagerAdapter(FragmentManager fm) : base(fm) { }

        /// <summary>
        /// Called when it's time to find out how many page are being managed by the ViewPager.
        /// </summary>
        public override int Count { get { return m_factories.Count; } }

        /// <summary>
        /// Gets a Fragment.
        /// </summary>
        public override Fragment GetItem(int position) {
            return m_factories[position].Invoke();
        }

        /// <summary>
        /// Gets the index of the first occurance of a fragment of type T
        /// </summary>
        public int IndexOf<T>() where T : Fragment {
            return m_fragmentTypes.IndexOf(typeof(T));
        }

        /// <summary>
        /// Gets the index of the first occurance of a fragment with the specified name
        /// </summary>
        public int IndexOf(string fragmentName) {
            Check.That<PreCondition>().WithId("160504125411")
                .IsNotNullOrEmpty(fragmentName, trim: true);

            return m_fragmentNames.IndexOf(fragmentName.Trim());
        }

        /// <summary>
        /// Gets the index of the first occurance of a fragment of the specified type
        /// </summary>
        public int IndexOf(Type fragmentType) {
            Check.That<PreCondition>().WithId("160512061542")
                .IsNotNull(fragmentType);

            return m_fragmentTypes.IndexOf(fragmentType);
        }

        /// <summary>
        /// Builder for the generic view pager adapter
        /// </summary>
        public class Builder
        {
            /// <summary>
            /// Fragment Manager
            /// </summary>
            private readonly FragmentManager m_fm;

            /// <summary>
            /// Inner Pager Adapter
            /// </summary>
            private MyPagerAdapter m_adapter;

            /// <summary>
            /// Initializes a new instance of the Builder class.
            /// </summary>
            /// <param name="fm">Fragment manager.</param>
            public Builder(FragmentManager fm)
            {
                Check.That<PreCondition>().WithId("160503172841").IsNotNull(fm);
                m_fm = fm;
                this.Clear();
            }

            /// <summary>
            /// Initializes (or clears) the adapter to add items
            /// </summary>
            public Builder Clear()
            {
                m_adapter = new MyPagerAdapter(m_fm);
                return this;
            }

            /// <summary>
            /// Adds a fragment to the adapter
            /// </summary>
            public Builder AddFragment<T>(Func<T> factory, string name = null, Func<bool> condition = null) where T : Fragment
            {
                Check.That<PreCondition>().WithId("160503173015").IsNotNull(factory);

                if (condition == null || condition())
                {
                    m_adapter.m_factories.Add(factory);
                    m_adapter.m_fragmentTypes.Add(typeof (T));

                    if (name == null || name.IsNullOrBlank(true))
                    {
                        name = typeof(T).FullName;
                    }

                    m_adapter.m_fragmentNames.Add((name ?? string.Empty).Trim());
                }
                return this;
            }

            /// <summary>
            /// Gets the MyPagerAdapter
            /// </summary>
            public MyPagerAdapter Adapter
            {
                get { return m_adapter; }
            }

        }
    }
}
