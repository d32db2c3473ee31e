/*
 * Chooses the energy tips view by market alone. The India market gets the India layout plus a link
 * added by EnergyTipsHelper, and any other market gets the _se layout. The start and stop hooks do
 * nothing, and fonts are applied under tv_pumpModeTitle_ut before the view is returned.
 */
using QuanoLin.Mobile.Presentation.Reports;
using Android.OS;
using Android.Views;
using UtilsLite.Droid;
using UtilsLite.Patterns;
using QuanoLin.Mobile.Core.Services;

namespace QuanoLin.Mobile
{
  public class SeEnergyTipsPageFragment : Infrastructure.PageFragmentBase
  {
    public readonly Injectable<IMarketService> MarketService = new Injectable<IMarketService>();

    public override string PageTitle => Resources.GetString(Resource.String.title_energyTips);

    protected override void _DoStartFragment(Bundle bundle, bool swipeOccurred)
    {
    }

    protected override void _DoStopFragment()
    {
    }

    protected override View _DoCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      View view;

      // The market is read for the current gateway each time the view is created.
      if (MarketService.Value.IsIndiaMarket(AppState.CurrentGatewayId))
      {
        view = inflater.Inflate(Resource.Layout.EnergyTipsIndiaMediaFragmentLayout, container, false);
        Infrastructure.EnergyTipsHelper.CreateMelsavikLink(view);
      }
      else
      {
        view = inflater.Inflate(Resource.Layout.EnergyTipsMediaFragmentLayout_se, container, false);
      }

      // Set font in all TextViews of current fragment
      FontManager.SetTypefaceRecursive(view.FindViewById(Resource.Id.tv_pumpModeTitle_ut));

      return view;
    }
  }
}
