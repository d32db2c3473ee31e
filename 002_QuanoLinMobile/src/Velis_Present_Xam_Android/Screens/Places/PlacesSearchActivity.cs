/*
 * Provides a full-screen address search. Text typed into the field flows through UI bindings into
 * the injected PlacesSearchViewModel, and the model's suggestions, progress, clear-button state,
 * connectivity failures and chosen place flow back to the views. Each suggestion is a ListItem
 * whose clicks return to this activity, which turns the tapped row into an index for the
 * SelectPlace command. Once the model sets a selected place, the activity returns it as JSON with
 * Result.Ok and finishes. Back, or a tap on the content root, finishes without setting a result.
 */
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.OS;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Presentation.Places;
using Newtonsoft.Json;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace QuanoLin.Mobile.Infrastructure
{
    [Activity(Theme = "@style/PlacesSearchTheme"
        , WindowSoftInputMode = SoftInput.StateVisible
    )]
    public class PlacesSearchActivity : FragmentActivityBase, IPropertyChangedListener, View.IOnClickListener
    {
        public static class OutputIntentKeys
        {
            /// <summary>
            /// The calling activity reads the JSON-serialized selection from the result intent
            /// under this extra key.
            /// </summary>
            public static string SelectedPlace = "SelectedPlace";
        }

        public readonly Injectable<PlacesSearchViewModel> Model = new Injectable<PlacesSearchViewModel>();

        /// <summary>
        /// Created in OnCreate and used afterwards by OnStart, OnPropertyChanged and the
        /// text-change handler.
        /// </summary>
        UIBindingList<PlacesSearchViewModel> m_bindingList;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PlacesSearch);

            EditText inputText = FindViewById<EditText>(Resource.Id.searchInput);
            ImageButton clearButton = FindViewById<ImageButton>(Resource.Id.clearButton);
            ProgressBar progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);
            LinearLayout resultList = FindViewById<LinearLayout>(Resource.Id.resultList);
            ImageButton btnBack = FindViewById<ImageButton>(Resource.Id.btnBack);    //Toolbar back arrow button

            inputText.Hint = Resources.GetText(Resource.String.TxtSearchAddress);
            btnBack.Click += (sender, evArgs) => Finish();

            // Registering this activity as the listener routes model property changes into
            // OnPropertyChanged and from there to the bindings below.
            m_bindingList = Model._.BindingList((IPropertyChangedListener)this);
            m_bindingList.Binding(x => x.InternetUnreachableCount)
                .ToUIElement(cnt =>
                {
                    if (cnt > 0) MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MsgErrInternetUnreachable));
                })
                .Add();
            m_bindingList.Binding(x => x.Clear.Enabled)
                .ToUIElement(visible => clearButton.Visible(visible))
                .Add();
            m_bindingList.Binding(x => x.Input)
                .ToUIElement(val =>
                {
                    // Skipping equal text avoids rewriting the field, which would fire
                    // AfterTextChanged and push the same value back to the model.
                    if (inputText.Text != val) inputText.Text = val;
                })
                .ToModelProperty(prop =>
                {
                    // Runs on PropagateUIChangesToModel, which is wired to AfterTextChanged below,
                    // so each edit updates the model's Input.
                    prop.Value = inputText.Text;
                })
                .Add();
            m_bindingList.Binding(x => x.FetchingItems).ToUIElement(val => progressBar.Visible(val)).Add();
            m_bindingList.Binding(x => x.SelectedPlace)
                .ToUIElement(val =>
                {
                    // Null means nothing has been chosen yet, as during a UI refresh, so the
                    // screen closes only once a place is actually set.
                    if (val == null) return;
                    Intent data = new Intent();
                    data.PutExtra(OutputIntentKeys.SelectedPlace, JsonConvert.SerializeObject(val));
                    SetResult(Result.Ok, data);
                    Finish();
                })
                .Add();
            // The rows are rebuilt from scratch on each change in the model's order, and OnClick
            // relies on that order to turn a tapped row into an index.
            m_bindingList.Binding(x => x.Items).ToUIElement(list =>
            {
                resultList.RemoveAllViews();
                foreach (PlacesResponseDTO.ItemDTO item in list.EmptyIfNull())
                {
                    resultList.AddView(new ListItem(this, item.Formatting.Main, item.Formatting.Secondary));
                }
            }).Add();

            inputText.AfterTextChanged += (sender, evArgs) => m_bindingList.PropagateUIChangesToModel();
            clearButton.Click += (sender, evArgs) => Model._.Clear.Execute();

            FindViewById(Android.Resource.Id.Content).Click += (sender, evArgs) => Finish();
            inputText.RequestFocus();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The count is reset before RefreshUI so the refreshed binding sees zero and does not
            // repeat a connectivity message from an earlier visit.
            Model._.InternetUnreachableCount.Value = 0;
            m_bindingList.RefreshUI();
        }

        public void OnPropertyChanged(VwModel sender, string propertyName)
        {
            // Model changes may be raised off the UI thread, so the update is moved onto the UI
            // thread before any view is touched.
            this.RunOnUiThreadIfRequired(() => m_bindingList.PropagateModelChangesToUI(sender, propertyName));
        }

        public void OnClick(View v)
        {
            // A child's position in resultList equals its item's index in the model's Items,
            // because the Items binding adds one row per item in order. A view not found here is
            // ignored.
            LinearLayout resultList = FindViewById<LinearLayout>(Resource.Id.resultList);

            for (int i = 0, max = resultList.ChildCount; i < max; i++)
            {
                if (resultList.GetChildAt(i) == v)
                {
                    Model._.SelectPlace.Execute(i);
                    return;
                }
            }
        }

        /// <summary>
        /// A clickable two-line row for one suggestion. Only the constructor taking the two lines
        /// of text builds content; the others forward to LinearLayout, the IntPtr one letting the
        /// runtime wrap an existing Java instance.
        /// </summary>
        public class ListItem : LinearLayout
        {
            public ListItem(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference,
                transfer)
            {
            }

            public ListItem(Context context) : base(context)
            {
            }

            public ListItem(Context context, IAttributeSet attrs) : base(context, attrs)
            {
            }

            public ListItem(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
            {
            }

            public ListItem(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
                attrs, defStyleAttr, defStyleRes)
            {
            }

            public ListItem(Context context, string firstLine, string secondLine) : base(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
                    ViewGroup.LayoutParams.WrapContent);

                Orientation = Orientation.Vertical;
                SetBackgroundColor(Android.Graphics.Color.White);
                // Every padding value is in dp and is converted to pixels for the screen density;
                // the left side gets more room than the others.
                SetPadding(DpToPixel(50), DpToPixel(12), DpToPixel(12), DpToPixel(12));
                Clickable = true;

                // The theme's selectableItemBackground replaces the white background set above,
                // giving the row the theme's touch feedback.
                TypedValue tv = new TypedValue();
                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, tv, true);
                SetBackgroundResource(tv.ResourceId);

                var line1 = new TextView(context)
                {
                    LayoutParameters = new RelativeLayout.LayoutParams(
                        ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                };

                line1.SetTextSize(Android.Util.ComplexUnitType.Sp, 18);
                line1.SetHintTextColor(Android.Graphics.Color.ParseColor("#333333"));
                line1.Text = firstLine;
                AddView(line1);

                var line2 = new TextView(context)
                {
                    LayoutParameters = new RelativeLayout.LayoutParams(
                        ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                };

                line2.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                line2.SetHintTextColor(Android.Graphics.Color.ParseColor("#333333"));
                line2.Text = secondLine;
                AddView(line2);

                // The click handler is attached only when the context implements the click
                // interface, as PlacesSearchActivity does, so taps reach its OnClick.
                if (context is IOnClickListener onClickListener) this.SetOnClickListener(onClickListener);
            }

            private int DpToPixel(int dp)
            {
                var scale = Resources.DisplayMetrics.Density;

                // Adding 0.5 before the int cast rounds to the nearest pixel: 12 dp at density
                // 1.33 is about 15.96, plus 0.5 gives 16.46, which truncates to 16.
                return (int) ((dp * scale) + 0.5f);
            }
        }
    }
}
