// Stand-in for OxyPlot.XamarinAndroid.PlotView (OxyPlot's Android view): keeps its model (OxyPlot.Core's PlotModel)
// and controller, and draws nothing.
using Android.Content;
using Android.Util;
using Android.Views;

namespace OxyPlot.XamarinAndroid
{
    public class PlotView : View
    {
        public PlotView(Context context) : base(context)
        {
        }

        public PlotView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PlotModel Model { get; set; }

        public IPlotController Controller { get; set; }
    }
}
