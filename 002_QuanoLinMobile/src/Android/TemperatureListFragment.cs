/*
 * Shows a list of temperature choices for a NumericVariable and reports the chosen value to the
 * host activity. NewInstance stores the variable in the fragment's Arguments bundle, and
 * Temperature reads it back on each access. OnCreateView builds the adapter from that variable and
 * scrolls near the current value. A tapped row's value goes to the activity only if it implements
 * IItemSelectedListener<double>.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using BrineNex.Mobile.Infrastructure;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile
{
    public class TemperatureListFragment : FragmentBase
    {
        /// <summary>
        /// Null is rejected by the precondition. Keeping the variable in Arguments lets Android
        /// restore it when the fragment is re-created.
        /// </summary>
        public static TemperatureListFragment NewInstance(NumericVariable temperature)
        {
            Check.That<PreCondition>()
                .WithId("710201000308")
                .IsNotNull(temperature);
            TemperatureListFragment f = new TemperatureListFragment();
            Bundle args = new Bundle();
            BundleHelper.PutNumericVariable(args, k_temperature, temperature);
            f.Arguments = args;
            return f;
        }

        public NumericVariable Temperature
        {
            get
            {
                return BundleHelper.GetNumericVariable(Arguments, k_temperature);
            }
        }

        public override View OnCreateView(
            LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.dhw_temp_list_fragment, container, false);

            var listView = view.FindViewById<ListView>(Resource.Id.dhwtemp_list);

            // The adapter maps positions to values. GetIndexOf locates the variable's current
            // value so the list can start there.
            m_adapter = new DhwTempAdapter(Activity, Temperature);
            listView.Adapter = m_adapter;
            listView.ItemClick += _Handle_ListView_ItemClick;
            _SetListViewIndex(listView, m_adapter.GetIndexOf(Temperature.Value));
            return view;
        }

        private void _Handle_ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var temperature = m_adapter.GetValue(e.Position);
            // If the host does not implement the listener, the click is ignored.
            var activity = Activity as IItemSelectedListener<double>;
            activity?.OnItemSelected(this, temperature);
        }

        private static void _SetListViewIndex(AdapterView listView, int index)
        {
            // Selects the row just above the current value so it is not pinned to the top. For
            // example, index 5 selects 4, and an index of 0 or below selects 0.
            listView.SetSelection(index - 1 < 0 ? 0 : index - 1);
        }

        private IListAdapterEx m_adapter;

        private const string k_temperature = "Temperature";
    }
}
