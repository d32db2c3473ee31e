/*
 * List adapter extension that maps between numeric values and list positions.
 */
using Android.Widget;

namespace BrineNex.Mobile.Infrastructure
{
    public interface IListAdapterEx : IListAdapter
    {
        int GetIndexOf(double value);
        double  GetValue(int position);
    }
}
