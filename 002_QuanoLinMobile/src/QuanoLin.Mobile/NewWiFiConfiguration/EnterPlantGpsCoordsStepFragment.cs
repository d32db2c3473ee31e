/*
 * Builds the map step. The Next button is bound to the step model's Next command, and a
 * MapsFragment is embedded as a child in the MapLayout container. The map's start view comes from
 * the wizard context through WizardContextHelper: the country rectangle becomes the camera and the
 * country marker becomes a circle. Model must be set before OnCreateView, and
 * WiFiConfigWizard.Current must hold a context when the arguments are built.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using BrineNex.Mobile.WiFiConfiguration.Wizards;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite.Patterns.Mvvm;
using static BrineNex.Mobile.WiFiConfiguration.Wizards.EnterPlantGpsCoordsStep;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    /// <summary>
    /// The map on which the user puts the plant, starting from the user's country; the map reports the position
    /// and its address to the wizard's activity, which sets them into the step.
    /// </summary>
    public class EnterPlantGpsCoordsStepFragment : WizStepFragmentBase, IWizStepFragment<StepModel>
    {
        View m_rootView;
        UIBindingList<StepModel> m_bindingList;

        Button btnNext => m_rootView.FindViewById<Button>(Resource.Id.btnNext);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_rootView = inflater.Inflate(Resource.Layout.NewWiFiCfg_FragmentEnterPlantGpsCoords, container, false);

            m_bindingList = Model.BindingList(this);
            m_bindingList.Binding(x => x.Next)
                .ToUIElement(enabled => btnNext.Enabled = enabled)
                .Add();

            btnNext.Click += (sender, e) => Model.Next.Execute();

            // A child fragment that the child fragment manager already holds is kept when the view
            // is created again, so a second map is not stacked over it.
            if (ChildFragmentManager.FindFragmentById(Resource.Id.MapLayout) == null)
            {
                ChildFragmentManager
                    .BeginTransaction()
                    .Add(Resource.Id.MapLayout, MapsFragment.NewInstance(_MapArgs()))
                    .Commit();
            }

            FontManager.SetTypefaceRecursive(m_rootView);
            return m_rootView;
        }

        /// <summary>
        /// Either part may be missing: when the context yields no bounds, Camera stays null, and
        /// when it yields no marker, Marker stays null.
        /// </summary>
        MapsFragment.Args _MapArgs()
        {
            var context = WiFiConfigWizard.Current.Context;
            var bounds = WizardContextHelper.MapCountryBounds(context);
            var marker = WizardContextHelper.MapCountryMarker(context);

            return new MapsFragment.Args()
            {
                Camera = bounds == null ? null : new MapsFragment.CameraBounds(bounds.NeLatitude, bounds.NeLongitude, bounds.SwLatitude, bounds.SwLongitude),
                Marker = marker == null ? null : new MapsFragment.MapCircle { Latitude = marker.Latitude, Longitude = marker.Longitude, Radius = (int)marker.Radius },
                ShowPostalCode = true,
                ShowSeekBar = false,
                UseGpsPosition = true,
                Texts = new MapsFragment.Args.LocalizableTexts()
                {
                    SubHeader = Resources.GetText(Resource.String.AddressSubheaderInfoText),
                    YourHomeTitle = Resources.GetText(Resource.String.YourHomeTitle),
                    ToastMessage = Resources.GetText(Resource.String.GmapsMoveMarkerInstructions),
                    SuggestionTitle = Resources.GetText(Resource.String.AddressInfoMessage)
                }
            }.WithCulture(SystemCulture.Current);
        }

        public IUIBindingList UIBindingList => m_bindingList;

        public StepModel Model { get; set; }
    }
}
