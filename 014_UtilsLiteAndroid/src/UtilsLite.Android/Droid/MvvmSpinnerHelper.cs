using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Widget;
using UtilsLite.Patterns.Mvvm;

namespace UtilsLite.Droid
{
    /// <summary>
    /// Shows in spinners the items of a view model's list property with its selected-item property: each spinner is
    /// registered once (<see cref="EnsureInitialized{TItems}"/>) and shown again by <see cref="UpdateSpinner"/>
    /// when the model changes; a list that the model has emptied (null) is loaded again, and so is one still null when its load
    /// becomes possible (the item it depends on chosen). The items are carried in the adapter so that
    /// <c>spinner.SelectedItem.UnwrapAs&lt;T&gt;()</c> gives the selected one back (null for the prompt).
    /// </summary>
    public class MvvmSpinnerHelper<T> where T : class
    {
        #region Fields

        private readonly int m_idSpinnerItemTextView;
        private readonly Func<T, T, bool> m_fnEquals;
        private readonly Dictionary<Spinner, Source> m_sources = new Dictionary<Spinner, Source>();

        #endregion

        /// <param name="idSpinnerItemTextView">the layout of a spinner row (a text view)</param>
        /// <param name="fnEquals">whether two items are the same one (the selected item is found in the list with it)</param>
        public MvvmSpinnerHelper(int idSpinnerItemTextView, Func<T, T, bool> fnEquals)
        {
            m_idSpinnerItemTextView = idSpinnerItemTextView;
            m_fnEquals = fnEquals;
        }

        /// <summary>
        /// Registers the spinner with its model properties (the first time), runs the load command when the list
        /// is still empty, and shows the spinner.
        /// </summary>
        /// <param name="prompt">shown while no item is selected</param>
        /// <param name="load">the command that fills the list</param>
        /// <param name="selected">the selected item</param>
        /// <param name="items">the items</param>
        public void EnsureInitialized<TItems>(Spinner spinner, Context context, string prompt, IMvvmCommand load, ObservableProperty<T> selected, ObservableProperty<TItems> items)
            where TItems : IEnumerable<T>
        {
            if (!m_sources.ContainsKey(spinner))
            {
                m_sources.Add(spinner, new Source(prompt, load, () => selected.Value, () => items.Value));
                load.Enabled.Changed += (s, e) =>
                {
                    if (load.Enabled.Value && items.Value == null)
                    {
                        UpdateSpinner(spinner, context);
                    }
                };
            }

            if (items.Value != null && !items.Value.Any())
            {
                load.Execute();
            }

            UpdateSpinner(spinner, context);
        }

        /// <summary>
        /// Shows the items and the selected one of the spinner's model properties (nothing before the spinner is registered);
        /// runs the load command (when enabled) if the list is null.
        /// </summary>
        public void UpdateSpinner(Spinner spinner, Context context)
        {
            Source source;
            if (!m_sources.TryGetValue(spinner, out source))
            {
                return;
            }

            if (source.Items() == null)
            {
                source.Load.Execute();
            }

            var items = (source.Items() ?? Enumerable.Empty<T>()).ToList();
            var selected = source.Selected();

            var entries = new List<Java.Lang.Object>();
            var selectedIndex = selected == null ? -1 : items.FindIndex(x => m_fnEquals(x, selected));
            if (selectedIndex < 0)
            {
                entries.Add(new Java.Lang.String(source.Prompt));
            }
            entries.AddRange(items.Select(JavaObjectHelper.Wrap));

            var adapter = new ArrayAdapter(context, m_idSpinnerItemTextView, (IList)entries);
            adapter.SetDropDownViewResource(m_idSpinnerItemTextView);
            spinner.Adapter = adapter;
            spinner.SetSelection(Math.Max(selectedIndex, 0));
        }

        private class Source
        {
            public Source(string prompt, IMvvmCommand load, Func<T> selected, Func<IEnumerable<T>> items)
            {
                Prompt = prompt;
                Load = load;
                Selected = selected;
                Items = items;
            }

            public string Prompt { get; }

            public IMvvmCommand Load { get; }

            public Func<T> Selected { get; }

            public Func<IEnumerable<T>> Items { get; }
        }
    }
}
