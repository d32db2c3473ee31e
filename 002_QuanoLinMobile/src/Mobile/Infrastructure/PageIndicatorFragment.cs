/*
 * Drives a row of five bullet images that mark pages: the first is a home marker with its own
 * drawables, the rest are dots. OnCreateView inflates the layout, collects the bullets in a fixed
 * order, wires the first bullet to send a go-to-home command, and resets every image to its unlit
 * drawable. The show and hide methods set visibility by index, skip indexes outside the range, and
 * return the fragment so calls can be chained. TurnOnBullet counts only visible bullets, so its
 * index is a position among the shown bullets, not in the full list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Bullets Fragment
    /// </summary>
    public class PageIndicatorFragment : FragmentBase, IPageIndicator
    {
        /// <summary>
        /// The Home bullet index
        /// </summary>
        private const int k_homeBullet = 0;

        /// <summary>
        /// List of all available Bullets
        /// </summary>
        private readonly List<ImageView> m_bullets = new List<ImageView>();

        /// <summary>
        /// Creates the screen
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.PageIndicator, container, false);

            // Populate bullets
            m_bullets.Clear();
            // The order of these adds fixes the index that every other method uses; index 0 is the
            // home bullet.
            m_bullets.Add(view.FindViewById<ImageView>(Resource.Id.PageIndicator_Bullet1));
            m_bullets.Add(view.FindViewById<ImageView>(Resource.Id.PageIndicator_Bullet2));
            m_bullets.Add(view.FindViewById<ImageView>(Resource.Id.PageIndicator_Bullet3));
            m_bullets.Add(view.FindViewById<ImageView>(Resource.Id.PageIndicator_Bullet4));
            m_bullets.Add(view.FindViewById<ImageView>(Resource.Id.PageIndicator_Bullet5));

            // Only the home bullet gets a click handler; the other bullets are not clickable here.
            m_bullets[k_homeBullet].Click += _Handle_HomeBullet_Click;

            // initialize
            _TurnOffAllBullets();

            return view;
        }

        /// <summary>
        /// If the home button is click, redirect to home page
        /// </summary>
        private void _Handle_HomeBullet_Click(object sender, EventArgs e)
        {
            IBarCommandHandler handler = Activity as IBarCommandHandler;
            // If the activity does not implement IBarCommandHandler, the cast gives null and the
            // click does nothing.
            handler?.OnCommand(eBarCommand.GoToHomePage);
        }

        /// <summary>
        /// Turns off all bullets
        /// </summary>
        private void _TurnOffAllBullets()
        {
            for (int i = 0; i < m_bullets.Count; i++) {
                // Only the image changes here; each bullet keeps its current visibility.
                m_bullets[i].SetImageResource(i == k_homeBullet ? Resource.Drawable.Home_indicator : Resource.Drawable.Dot_indicator);
            }
        }

        /// <summary>
        /// Hides all the bullets.
        /// </summary>
        public IPageIndicator HideAllBullets()
        {
            // Invisible keeps each bullet's layout space, so the row does not collapse.
            m_bullets.Each(x => x.Visibility = ViewStates.Invisible);
            return this;
        }

        /// <summary>
        /// Shows the specified bullets
        /// </summary>
        public IPageIndicator ShowBullets(params int[] indexes)
        {
            Check.That<PreCondition>().WithId("160504142939").IsNotNull(indexes);

            int maxIndex = m_bullets.Count - 1;
            foreach (int index in indexes) {
                // Indexes outside 0 to 4 are ignored instead of throwing, and a repeated index
                // just sets the same visibility again.
                if (index <= maxIndex && index >= 0) {
                    m_bullets[index].Visibility = ViewStates.Visible;
                }
            }

            return this;
        }

        /// <summary>
        /// Hides the specified bullets
        /// </summary>
        public IPageIndicator HideBullets(params int[] indexes)
        {
            Check.That<PreCondition>().WithId("160504143139").IsNotNull(indexes);

            int maxIndex = m_bullets.Count - 1;
            foreach (int index in indexes) {
                if (index <= maxIndex && index >= 0) {
                    m_bullets[index].Visibility = ViewStates.Invisible;
                }
            }

            return this;
        }

        /// <summary>
        /// Turns on the specified bullet
        /// </summary>
        public IPageIndicator TurnOnBullet(int index)
        {
            // First turn off all
            _TurnOffAllBullets();
            // Filters to the bullets that are visible now. For example, if bullets 0, 2 and 3 are
            // visible, index 1 selects m_bullets[2].
            var allShownBullets = m_bullets.Where(b => b.Visibility == ViewStates.Visible);

            // Validate index
            if (index < 0 || index > allShownBullets.Count() - 1) {
                // An index out of range leaves every bullet unlit, because the reset above has
                // already run.
                return this;
            }

            // Get bullet at index
            var selectedBullet = allShownBullets.Skip(index).Take(1);
            if (selectedBullet.IsEmpty()) {
                return this;
            }

            // Set image resource
            ImageView bullet = selectedBullet.First();
            // Maps the chosen bullet back to its position in the full list, so the coloured home
            // drawable is used only for bullet 0.
            int bulletIndex = m_bullets.IndexOf(bullet);
            bullet.SetImageResource(bulletIndex == k_homeBullet ? Resource.Drawable.Home_indicator_color : Resource.Drawable.Dot_indicator_color );

            return this;
        }
    }
}
