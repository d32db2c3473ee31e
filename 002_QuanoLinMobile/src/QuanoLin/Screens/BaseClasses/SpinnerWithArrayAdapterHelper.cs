/*
 * Wraps values as Java objects with display text so they can sit in an Android ArrayAdapter, and
 * lets a Spinner select an entry by value alone. SpinnerItem equality and hash code depend only on
 * the value, so SelectedValue can search with a probe item whose text is a dummy.
 */
using System.Collections.Generic;
using Android.Widget;
using Java.Lang;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Infrastructure
{
    public class SpinnerItem<TValue> : Java.Lang.Object
    {
        public SpinnerItem(TValue value, string text)
        {
            m_value = value;
            m_text = text;
        }

        public TValue Value => m_value;

        public override string ToString() => m_text;

        public override bool Equals(Java.Lang.Object obj)
        {
            if (!(obj is SpinnerItem<TValue> item)) return false;

            return EqualityComparer<TValue>.Default.Equals(m_value, item.m_value);
        }

        public override int GetHashCode() => EqualityComparer<TValue>.Default.GetHashCode(m_value);

        private readonly TValue m_value;
        private readonly string m_text;
    }

    public static class SpinnerWithArrayAdapterHelper
    {
        public static void SelectedValue<TValue>(this Spinner spinner, TValue val)
        {
            Check.That<PreCondition>().WithId("181211082108").IsNotNull(spinner);

            var toFind = new SpinnerItem<TValue>(val, "_");
            // The cast throws if the adapter is not an ArrayAdapter, and GetPosition returns -1
            // when no item has an equal value.
            var idx = ((ArrayAdapter) spinner.Adapter).GetPosition(toFind);

            spinner.SetSelection(idx);
        }
    }
}
