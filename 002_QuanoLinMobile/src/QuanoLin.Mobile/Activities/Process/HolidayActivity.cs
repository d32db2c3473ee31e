/*
 * Lets the user pick a holiday end date from a list and returns it to the calling activity.
 * OnCreate loads the plant data for the current gateway and builds a HolidayAdapter from the clock
 * and the stored holiday-until date. If that date is set, it scrolls the list to it. The result
 * defaults to Canceled. Tapping an item returns Ok with the chosen date and the disabled flag set
 * to false, then closes the screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile 
{

  [Android.App.Activity(Theme="@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
  public class HolidayActivity : FragmentActivityBase
	{
    public readonly Injectable<IClock> Clock = new Injectable<IClock>();
    public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
    
    public class IntentKeys
    {
      public const string Holiday = "holiday";
      public const string DisabledHoliday = "disabledHoliday";
    }

    private HolidayAdapter m_adapter;

    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);

      SetContentView(Resource.Layout.Activity_Holiday);

      var bar =
        FindViewById<ImageView>(Resource.Id.holidayAction_goBackImage);
      bar.Click += (o, e) => OnBackPressed();

      var holidayList = FindViewById<ListView>(Resource.Id.holidayListView);

      var title = FindViewById<TextView>(Resource.Id.holidayTitleTextView);
      FontManager.SetTypeface(title);

      // Reads plant data keyed by AppState.CurrentGatewayId; its HolidayUntil is nullable and
      // feeds both the adapter and the initial scroll position.
      var slpPlantData = Database._.SlpPlantData.Get(AppState.CurrentGatewayId);

      m_adapter = new HolidayAdapter(this, Clock._, slpPlantData.HolidayUntil);
      holidayList.Adapter = m_adapter;
      // The adapter also receives scroll events, so it is registered as the list's scroll listener
      // as well as its data source.
      holidayList.SetOnScrollListener(m_adapter);
      holidayList.ItemClick += _Handle_ListView_ItemClick;

      // Set before any click so that leaving through the back key or the back image reports
      // Canceled to the caller.
      this.SetResult(Result.Canceled);

      if (slpPlantData.HolidayUntil != null)
        _SetListViewIndex(holidayList, m_adapter.GetIndexOf((DateTime)slpPlantData.HolidayUntil));
		}

    private static void _SetListViewIndex(AdapterView listView, int index)
    {
      // Selects the row just before the stored date; for example index 5 selects row 4, while
      // index 0 clamps to 0 instead of -1.
      listView.SetSelection(index-1 < 0 ? 0 : index-1);
    }

    private void _Handle_ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
      Intent intent = new Intent();

      // ToBinary packs the DateTime, including its Kind, into a long, so the receiver must read it
      // back with DateTime.FromBinary.
      intent.PutExtra(IntentKeys.Holiday, m_adapter[e.Position].ToBinary());
      intent.PutExtra(IntentKeys.DisabledHoliday, false);

      SetResult(Android.App.Result.Ok, intent);
      Finish();
    }
  }
}
