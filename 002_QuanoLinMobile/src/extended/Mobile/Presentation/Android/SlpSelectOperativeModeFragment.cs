/*
 * Shows a dialog that lets the user pick one operative mode from five fixed rows, showing only the
 * modes passed in and marking the current one. NewInstance stores the options and the current mode
 * as strings in the Arguments bundle, and ModeOptions and CurrentMode parse them back on each
 * read. OnCreateView wires every row and its radio button so that a tap highlights the row, raises
 * OperativeModeSelected with that row's mode, waits briefly and dismisses the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using QuanoLin.Mobile.Entities;
using UtilsLite.Collections;

namespace QuanoLin.Mobile
{
    public class SlpSelectOperativeModeFragment : Android.Support.V4.App.DialogFragment
    {
        /// <summary>
        /// Handlers are not kept in the bundle, so a newly created instance starts with no
        /// subscribers.
        /// </summary>
        public event EventHandler<UtilsLite.EventArgs<eSlpOperativeMode>> OperativeModeSelected;
        /// <summary>
        /// Holds one radio button per row so that a click can uncheck the others. It is cleared at
        /// the start of OnCreateView so a rebuilt view does not keep old buttons.
        /// </summary>
        private readonly List<RadioButton> m_radioButtons = new List<RadioButton>();
        private readonly Injectable<QuanoLin.Mobile.Infrastructure.IFontManager> m_fontManager = new Injectable<QuanoLin.Mobile.Infrastructure.IFontManager>();

        public static SlpSelectOperativeModeFragment NewInstance(IEnumerable<eSlpOperativeMode> modes, eSlpOperativeMode currentMode)
        {
            // Rejects a null or empty mode list before anything is stored.
            Check.That<PreCondition>().WithId("181023125225").IsNotNullOrEmpty(modes);
            var fragment = new SlpSelectOperativeModeFragment();
            var args = new Bundle();
            fragment.Arguments = args;
            // The modes are kept as one comma-separated string that ModeOptions splits and parses
            // back into enum values.
            args.PutString("csvModeOptions", modes.ToCommaSeparatedString());
            args.PutString("currentMode", currentMode.ToString());
            return fragment;
        }

        /// <summary>
        /// A missing key yields an empty sequence, which hides every row.
        /// </summary>
        public IEnumerable<eSlpOperativeMode> ModeOptions => Arguments.GetString("csvModeOptions").EmptyIfNull().FromCommaSeparatedString<eSlpOperativeMode>();
        public eSlpOperativeMode CurrentMode => UtilsLite.EnumHelper<eSlpOperativeMode>.ParseOrInvalid(Arguments.GetString("currentMode"));

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetStyle(StyleNoTitle, 16974126);
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog.Window.SetGravity(GravityFlags.Center);
            // Tapping outside closes the dialog without raising OperativeModeSelected.
            Dialog.SetCanceledOnTouchOutside(true);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_radioButtons.Clear();
            View view = inflater.Inflate(Resource.Layout.slp_feature_statusbar_select_mode_dialog, container, false);

            // All five rows are always wired, and modes that are not offered are only hidden. Each
            // pass adds one button, so m_radioButtons ends with five entries.
            var modeToRelLayout = new Dictionary<eSlpOperativeMode, RelativeLayout>(5);
            modeToRelLayout.Add(eSlpOperativeMode.Eco, view.FindViewById<RelativeLayout>(Resource.Id.fragmentSelectOperativeMode_relEco));
            modeToRelLayout.Add(eSlpOperativeMode.Plus, view.FindViewById<RelativeLayout>(Resource.Id.fragmentSelectOperativeMode_relPlus));
            modeToRelLayout.Add(eSlpOperativeMode.Comfort, view.FindViewById<RelativeLayout>(Resource.Id.fragmentSelectOperativeMode_relComfort));
            modeToRelLayout.Add(eSlpOperativeMode.iComfort, view.FindViewById<RelativeLayout>(Resource.Id.fragmentSelectOperativeMode_reliComfort));
            modeToRelLayout.Add(eSlpOperativeMode.Idle, view.FindViewById<RelativeLayout>(Resource.Id.fragmentSelectOperativeMode_relInversion));

            // A set gives fast membership checks, and repeated modes in the options collapse to
            // one.
            var modeOptionsSet = ModeOptions.ToSet();
            foreach (KeyValuePair<eSlpOperativeMode, RelativeLayout> kvp in modeToRelLayout)
            {
                RelativeLayout relLayout = kvp.Value;
                eSlpOperativeMode mode = kvp.Key;

                relLayout.VisibleOrGone(modeOptionsSet.Contains(mode));
                m_fontManager.Value.SetTypefaceRecursive(relLayout);

                var viewGroup = relLayout as ViewGroup;
                // Each row must contain at least one RadioButton and one TextView, or First
                // throws.
                RadioButton radioButton = viewGroup.Children<RadioButton>().First();
                m_radioButtons.Add(radioButton);
                if (CurrentMode == mode)
                {
                    radioButton.Checked = true;
                    viewGroup.Children<TextView>().First().SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                }

                // Unchecks the other four buttons, then highlights and reports this row's mode.
                // The handler is copied to a local first, so an unsubscribe after the null check
                // cannot lead to a null call. The 200 ms wait leaves the highlight visible before
                // dismissing.
                radioButton.Click += async (sender, args) =>
                {
                    //Deselect roba
                    m_radioButtons.Where(rb => rb != sender).Each(rb => rb.Checked = false);

                    EventHandler<UtilsLite.EventArgs<eSlpOperativeMode>> handler = OperativeModeSelected;
                    viewGroup.SetBackgroundColor(Android.Graphics.Color.Silver);
                    viewGroup.Invalidate();
                    if (handler != null)
                        handler(this, new UtilsLite.EventArgs<eSlpOperativeMode>(mode));
                    await Task.Delay(200);
                    Dismiss();
                };

                // Does the same as a radio button click but leaves the buttons' checked state
                // alone, since the dialog closes right after.
                relLayout.Click += async (sender, args) =>
                {
                    EventHandler<UtilsLite.EventArgs<eSlpOperativeMode>> handler = OperativeModeSelected;
                    viewGroup.SetBackgroundColor(Android.Graphics.Color.Silver);
                    viewGroup.Invalidate();
                    if (handler != null)
                        handler(this, new UtilsLite.EventArgs<eSlpOperativeMode>(mode));
                    await Task.Delay(200);
                    Dismiss();
                };
            }

            return view;
        }
    }
}
