/*
 * Picks the energy tips layout from the current appliance type and the current gateway's market,
 * and returns the inflated view. For WIFI_GAS_BOILER, the India market gets the India layout with
 * a link added by EnergyTipsHelper, and any other market gets the general layout. Every other type
 * gets the general layout, and WIFI_THERMODYNAMICS in the Russia market also shows the storefront
 * link. The start and stop hooks do nothing.
 */
using QuanoLin.Mobile.Presentation.Reports;
using Android.OS;
using Android.Views;
using Android.Widget;
using UtilsLite.Droid;
using UtilsLite.Patterns;
using QuanoLin.Mobile.Core.Services;

namespace QuanoLin.Mobile
{
  public class MedEnergyTipsPageFragment : Infrastructure.PageFragmentBase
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
      
      if(AppState.WheType == Entities.eWheType.WIFI_GAS_BOILER)
      {
        // The market is checked for AppState.CurrentGatewayId on each view creation, not cached.
        if (MarketService._.IsIndiaMarket(AppState.CurrentGatewayId))
        {
          view = inflater.Inflate(Resource.Layout.EnergyTipsIndiaMediaFragmentLayout, container, false);
          Infrastructure.EnergyTipsHelper.CreateMelsavikLink(view);
        }
        else
        {
          view = inflater.Inflate(Resource.Layout.EnergyTipsMediaFragmentLayout, container, false);
        }
      }
      else
      {
        view = inflater.Inflate(Resource.Layout.EnergyTipsMediaFragmentLayout, container, false);

        if (AppState.WheType == Entities.eWheType.WIFI_THERMODYNAMICS && MarketService._.IsRussiaMarket(AppState.CurrentGatewayId))
        {
          // Only this type and market combination makes the storefront link visible here.
          view.FindViewById<LinearLayout>(Resource.Id.storefrontLink).Visible(true);
        }
      }

      // Set font in all TextViews of current fragment
      FontManager.SetTypefaceRecursive(view.FindViewById(Resource.Id.tv_pumpModeTitle_ut));
      
      return view;
    }
  }
}
