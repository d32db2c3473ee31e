/*
 * Builds the energy tips page from one of two layouts, chosen by whether the market service counts
 * the current gateway as an India market. Only the India layout gets the link set up by
 * EnergyTipsHelper, and the start and stop hooks do nothing.
 */
using System;
using Android.OS;
using Android.Views;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile
{
    public class EnergyTipsPageFragment :PageFragmentBase
    {
        public readonly Injectable<IMarketService> MarketService = new Injectable<IMarketService>();
        protected override void _DoStartFragment(Bundle bundle, bool swipeOccurred)
        {
        }

        protected override void _DoStopFragment()
        {
        }

        public override string PageTitle { get { return Resources.GetString(Resource.String.virtualExpert_menu_energyTips); } }

        protected override View _DoCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View viewMain;
            if (MarketService._.IsIndiaMarket(AppState.CurrentGatewayId))
            {
                viewMain = inflater.Inflate(Resource.Layout.EnergyTipsPage, container, false);
                EnergyTipsHelper.CreateMelsavikLink(viewMain);
            }
            else
            {
                viewMain = inflater.Inflate(Resource.Layout.EnergyTipsSpainPage, container, false);
            }

            // This runs on either layout, so both layouts must contain a view with the id mainGrid
            // for its typeface to be set.
            viewMain.FindViewById(Resource.Id.mainGrid).SetTypefaceRecursive();

            return viewMain;
        }
    }
}
