using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;

namespace UtilsLite.Droid
{
    /// <summary>
    /// Helpers of views: visibility, text, margins, the views under a view group.
    /// </summary>
    public static class ViewHelper
    {
        #region Visibility

        /// <summary>
        /// Shows the view, or hides it keeping its room (<see cref="ViewStates.Invisible"/>).
        /// </summary>
        public static void Visible(this View view, bool visible)
        {
            view.Visibility = visible ? ViewStates.Visible : ViewStates.Invisible;
        }

        /// <summary>
        /// Shows the view, or hides it without keeping its room (<see cref="ViewStates.Gone"/>).
        /// </summary>
        public static void VisibleOrGone(this View view, bool visible)
        {
            view.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        #endregion

        #region Text

        /// <summary>
        /// Sets the text only when it differs, so that the text watchers and the cursor are not disturbed for nothing.
        /// </summary>
        public static void UpdateText(this EditText view, string text)
        {
            if (view.Text != text)
            {
                view.Text = text;
            }
        }

        #endregion

        #region Margins

        /// <summary>
        /// The margins of the view (all 0 when its layout parameters have none).
        /// </summary>
        public static Thickness GetMargins(this View view)
        {
            var margins = view.LayoutParameters as ViewGroup.MarginLayoutParams;
            if (margins == null)
            {
                return new Thickness(0, 0, 0, 0);
            }

            return new Thickness(margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin);
        }

        /// <summary>
        /// Changes the given margins of the view and keeps the others.
        /// </summary>
        public static void SetMargins(this View view, int? left = null, int? top = null, int? right = null, int? bottom = null)
        {
            var margins = view.LayoutParameters as ViewGroup.MarginLayoutParams;
            if (margins == null)
            {
                return;
            }

            margins.SetMargins(
                left ?? margins.LeftMargin,
                top ?? margins.TopMargin,
                right ?? margins.RightMargin,
                bottom ?? margins.BottomMargin);
            view.LayoutParameters = margins;
        }

        #endregion

        #region Views under a view group

        /// <summary>
        /// The direct children of the view group that are <typeparamref name="TView"/>, in order.
        /// </summary>
        public static IEnumerable<TView> Children<TView>(this ViewGroup viewGroup) where TView : View
        {
            return _Children(viewGroup).OfType<TView>();
        }

        /// <summary>
        /// Every view under the view group, at any depth, parents before their children.
        /// </summary>
        public static IEnumerable<View> Descendants(this ViewGroup viewGroup)
        {
            foreach (var child in _Children(viewGroup))
            {
                yield return child;

                var childGroup = child as ViewGroup;
                if (childGroup != null)
                {
                    foreach (var descendant in Descendants(childGroup))
                    {
                        yield return descendant;
                    }
                }
            }
        }

        /// <summary>
        /// Every view under the view group, at any depth, parents before their children; the view group first when
        /// <paramref name="includeSelf"/>.
        /// </summary>
        public static IEnumerable<View> Descendants(this ViewGroup viewGroup, bool includeSelf)
        {
            return includeSelf ? new View[] { viewGroup }.Concat(Descendants(viewGroup)) : Descendants(viewGroup);
        }

        /// <summary>
        /// The views under the view group, at any depth, that are <typeparamref name="TView"/>.
        /// </summary>
        public static IEnumerable<TView> Descendants<TView>(this ViewGroup viewGroup) where TView : View
        {
            return Descendants(viewGroup).OfType<TView>();
        }

        private static IEnumerable<View> _Children(ViewGroup viewGroup)
        {
            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                yield return viewGroup.GetChildAt(i);
            }
        }

        #endregion
    }
}
