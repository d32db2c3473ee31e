/*
 * Renders an energy-consumption bar chart for one of four periods (day, week, month, year) inside
 * a fragment, and lets the user switch the period with toggle buttons and the unit between kWh and
 * currency with radio buttons. _DoCreateView binds all controls and draws the initial chart. Every
 * later change goes through _SetPlotModel, which runs the period command on the shared chart view
 * model, refreshes it and then builds an OxyPlot model from its labels and values. The period
 * lives in the static ms_currentPeriod, and each step reads it, so it must be set before the
 * chart, visibility and max-value updates run. Currency mode may first need the user to complete a
 * settings activity, after which the chart is redrawn.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Resources;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.XamarinAndroid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using Android.Graphics;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Presentation.Reports;

namespace QuanoLin.Mobile
{
    /// <summary>
    /// Also handles bar commands, so the hosting screen can route the info button here.
    /// </summary>
    public class ChartsPageFragment : PageFragmentBase, IBarCommandHandler
    {
        public readonly Injectable<IChartViewModel> ChartViewModels = new Injectable<IChartViewModel>();
        public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();

        LinearLayout m_chartDay;
        LinearLayout m_chartWeek;
        LinearLayout m_chartMonth;
        LinearLayout m_chartYear;
        ToggleButton m_buttonChartDay;
        ToggleButton m_buttonChartWeek;
        ToggleButton m_buttonChartMonth;
        ToggleButton m_buttonChartYear;
        PlotView m_dayPlotView;
        PlotView m_weekPlotView;
        PlotView m_monthPlotView;
        PlotView m_yearPlotView;
        /// <summary>
        /// Static, so the selected period is shared by all instances; _DoCreateView resets it to
        /// the day chart each time a view is built.
        /// </summary>
        static eSequencePeriod ms_currentPeriod;
        View m_mainView;
        private TextView m_maxValueDay;
        private TextView m_maxValueWeek;
        private TextView m_maxValueMonth;
        private TextView m_maxValueYear;
        private RadioButton m_rbKwh;
        private RadioButton m_rbCurrency;
        private RadioGroup m_rbGroupChartMode;

        /// <summary>
        /// When the page was reached by swiping, the redraw waits 500 ms before refreshing. Being
        /// async void, the caller does not wait for the redraw.
        /// </summary>
        protected override async void _DoStartFragment(Bundle bundle, bool swipeOccurred)
        {
            if (swipeOccurred)
            {
               await Task.Delay(500);
            }
            _UpdatePresentationValues();
        }

        protected override void _DoStopFragment()
        {
        }

        /// <summary>
        /// Inflates the layout, wires the four plot views, toggle buttons, max-value labels and
        /// unit radio buttons, then draws the day chart once.
        /// </summary>
        protected override View _DoCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_mainView = inflater.Inflate(Resource.Layout.ChartsPage, container, false);
            // With no current gateway id, the bare layout is returned and none of the fields below
            // are assigned.
            if (AppState.CurrentGatewayId.IsNullOrBlank())
            {
                Logger.WriteWarning("App was killed by Android");
                return m_mainView;
            }
            m_mainView.SetTypefaceRecursive();
            m_dayPlotView = m_mainView.FindViewById<PlotView>(Resource.Id.plotView_dayChart);
            // Each plot view gets its own controller. UnbindAll strips the default gesture
            // bindings, so the charts cannot be zoomed or panned by touch.
            var dayController = new PlotController();
            m_dayPlotView.Controller = dayController;
            dayController.UnbindAll();
            m_weekPlotView = m_mainView.FindViewById<PlotView>(Resource.Id.plotView_weekChart);
            var weekController = new PlotController();
            m_weekPlotView.Controller = weekController;
            weekController.UnbindAll();
            m_monthPlotView = m_mainView.FindViewById<PlotView>(Resource.Id.plotView_monthChart);
            var monthController = new PlotController();
            m_monthPlotView.Controller = monthController;
            monthController.UnbindAll();
            m_yearPlotView = m_mainView.FindViewById<PlotView>(Resource.Id.plotView_yearChart);
            var yearController = new PlotController();
            m_yearPlotView.Controller = yearController;
            yearController.UnbindAll();
            m_chartDay = m_mainView.FindViewById<LinearLayout>(Resource.Id.dayChart);
            m_chartWeek = m_mainView.FindViewById<LinearLayout>(Resource.Id.weekChart);
            m_chartMonth = m_mainView.FindViewById<LinearLayout>(Resource.Id.monthChart);
            m_chartYear = m_mainView.FindViewById<LinearLayout>(Resource.Id.yearChart);
            m_buttonChartDay = m_mainView.FindViewById<ToggleButton>(Resource.Id.toggleButtonLastDay);
            m_buttonChartWeek = m_mainView.FindViewById<ToggleButton>(Resource.Id.toggleButtonLastWeek);
            m_buttonChartMonth = m_mainView.FindViewById<ToggleButton>(Resource.Id.toggleButtonLastMonth);
            m_buttonChartYear = m_mainView.FindViewById<ToggleButton>(Resource.Id.toggleButtonLastYear);
            // All four toggles share one handler, which makes them behave as a single-choice
            // group.
            m_buttonChartDay.CheckedChange += _Handle_switchToggleButtonGroup;
            m_buttonChartWeek.CheckedChange += _Handle_switchToggleButtonGroup;
            m_buttonChartMonth.CheckedChange += _Handle_switchToggleButtonGroup;
            m_buttonChartYear.CheckedChange += _Handle_switchToggleButtonGroup;
            // The "M" format gives the culture's month-and-day pattern, with no year or time.
            m_mainView.FindViewById<TextView>(Resource.Id.textView_todayDate).Text = DateTime.Now.ToString("M");
            m_maxValueDay = m_mainView.FindViewById<TextView>(Resource.Id.textView_maxValueDay);
            m_maxValueWeek = m_mainView.FindViewById<TextView>(Resource.Id.textView_maxValueWeek);
            m_maxValueMonth = m_mainView.FindViewById<TextView>(Resource.Id.textView_maxValueMonth);
            m_maxValueYear = m_mainView.FindViewById<TextView>(Resource.Id.textView_maxValueYear);
            // Starts on the day period, so the first draw below fills the day chart.
            ms_currentPeriod = eSequencePeriod.res10m;

            m_rbKwh = m_mainView.FindViewById<RadioButton>(Resource.Id.rbKwh);
            m_rbCurrency = m_mainView.FindViewById<RadioButton>(Resource.Id.rbCurrency);
            m_rbCurrency.Text = ChartViewModels._.Currency;
            m_rbKwh.Click += _Handle_SwitchChartInKwh_Click;
            m_rbCurrency.Click += _Handle_SwitchChartAsCurrency_Click;
            m_rbGroupChartMode = m_mainView.FindViewById<RadioGroup>(Resource.Id.rbGroupChartMode);
            // Without currency support the kWh/currency switch is hidden entirely, so the chart
            // stays in kWh.
            if (!AppSettings._.ConsumptionsAsCurrencyEnabled)
                m_rbGroupChartMode.Visibility = ViewStates.Gone;

            // Needs ms_currentPeriod and every control above to be assigned already.
            _UpdatePresentationValues();
            return m_mainView;
        }

        public override String PageTitle { get { return Resources.GetString(Resource.String.virtualExpert_menu_charts); } }

        /// <summary>
        /// Reads YMaxFormatted from the view model, so it must run after _SetPlotModel has
        /// refreshed that model. The value is written into the label of the visible chart only.
        /// </summary>
        private void _SetMaxValue()
        {
            var maxValue = ChartViewModels._.YMaxFormatted;
            switch (ms_currentPeriod)
            {
                case eSequencePeriod.res10m:
                    m_maxValueDay.Text = maxValue;
                    break;
                case eSequencePeriod.res1h:
                    m_maxValueWeek.Text = maxValue;
                    break;
                case eSequencePeriod.res3h:
                    m_maxValueMonth.Text = maxValue;
                    break;
                case eSequencePeriod.res10y:
                    m_maxValueYear.Text = maxValue;
                    break;
                default:
                    // Any period other than the four charts shown here is rejected.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void _Handle_SwitchChartAsCurrency_Click(object sender, EventArgs e)
        {
            // Clicking the already active unit does nothing.
            if (ChartViewModels._.ShowAsCurrency)
                return;

            if (ChartViewModels._.CanBeShownAsCurrency)
            {
                ChartViewModels._.ShowAsCurrency = true;
                _UpdatePresentationValues();
                return;
            }

            // If no cost is set yet, the user is asked to confirm. Confirming opens the currency
            // settings activity, whose result comes back to _OnEditCostCompleted.
            Action action = () => this._StartActivityForResult<CurrencySettingsActivity>(_OnEditCostCompleted);
            MessageBox.ShowConfirm(Activity, Resources.GetString(Resource.String.virtualExpert_costOfPowerNotSet_message), action,
               () =>
               {
                   // Declining puts the radio selection back on kWh, because the click has already
                   // checked the currency button.
                   m_rbKwh.Checked = true;
               });
        }

        /// <summary>
        /// Ignores the result code and checks the view model again. Currency mode is switched on
        /// only if the settings now allow it, otherwise the kWh radio is re-selected.
        /// </summary>
        private void _OnEditCostCompleted(Result arg1, Intent arg2, Activity arg3)
        {
            if (ChartViewModels._.CanBeShownAsCurrency)
            {
                ChartViewModels._.ShowAsCurrency = true;
                _UpdatePresentationValues();
                return;
            }
            m_rbKwh.Checked = true;
        }

        /// <summary>
        /// Full redraw. The plot model is built first so that the view model is refreshed before
        /// the max value is read. The currency label is set again because editing settings may have
        /// changed it.
        /// </summary>
        private void _UpdatePresentationValues()
        {
            _SetPlotModel();
            _SetChartVisible();
            _SetMaxValue();
            m_rbCurrency.Text = ChartViewModels._.Currency;
        }

        /// <summary>
        /// Mirrors the currency handler. It does nothing when kWh is already shown, otherwise it
        /// turns currency mode off and redraws.
        /// </summary>
        private void _Handle_SwitchChartInKwh_Click(object sender, EventArgs e)
        {
            if (!ChartViewModels._.ShowAsCurrency)
                return;

            ChartViewModels._.ShowAsCurrency = false;
            _UpdatePresentationValues();
        }

        /// <summary>
        /// Turns the four toggles into a radio group. Only the button becoming checked is acted on.
        /// </summary>
        void _Handle_switchToggleButtonGroup(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // The uncheck events fired by clearing the other buttons below end here.
            if (!e.IsChecked)
                return;

            // Clears and re-enables all four buttons. The pressed one is then re-checked and
            // disabled, so the user cannot uncheck the active period.
            m_buttonChartDay.Checked = false;
            m_buttonChartWeek.Checked = false;
            m_buttonChartMonth.Checked = false;
            m_buttonChartYear.Checked = false;
            m_buttonChartDay.Enabled = true;
            m_buttonChartWeek.Enabled = true;
            m_buttonChartMonth.Enabled = true;
            m_buttonChartYear.Enabled = true;
            ((ToggleButton) sender).Checked = true;
            ((ToggleButton) sender).Enabled = false;
            // The period must be updated before the visibility, plot and max-value steps, because
            // all three branch on it.
            _SetCurrentPeriod(sender);
            _SetChartVisible();
            _SetPlotModel();
            _SetMaxValue();
        }

        /// <summary>
        /// Each toggle's Tag holds an integer one below the period's enum value. For example, a tag
        /// of "0" yields enum value 1. A non-numeric tag makes int.Parse throw.
        /// </summary>
        private static void _SetCurrentPeriod(object sender)
        {
            ms_currentPeriod = (eSequencePeriod)(int.Parse(((ToggleButton)sender).Tag.ToString()) + 1);
        }

        private IChartViewModel _CurrentModel { get { return ChartViewModels._; } }

        /// <summary>
        /// Builds a fresh plot model for the current period and loads the view model's data for it.
        /// The model is attached to the matching plot view, and one column series is added per
        /// value group.
        /// </summary>
        private void _SetPlotModel()
        {
            // The plot has no margins, padding, legend or visible border, so the bars fill the
            // whole view.
            var result = new PlotModel()
            {
                IsLegendVisible = false,
                LegendBorderThickness = 0,
                PlotAreaBorderColor = OxyColor.FromArgb(0, 0, 0, 0),

                PlotType = OxyPlot.PlotType.XY,
                TextColor = OxyColor.FromRgb(Resources.GetColor(Resource.Color.HeatingGrey).R, Resources.GetColor(Resource.Color.HeatingGrey).G, Resources.GetColor(Resource.Color.HeatingGrey).B),

                PlotMargins = new OxyThickness(0, 0, 0, 0),
                Padding = new OxyThickness(0, 0, 0, 0),
                PlotAreaBackground = OxyColor.FromArgb(1, 239, 235, 239),
                TitleColor = OxyColor.FromArgb(1, 0, 0, 0),
                Background = OxyColor.FromArgb(1, 239, 235, 239)
            };

            // The category axis is hidden. Its labels are written into separate TextViews further
            // down.
            var dayAxisX = new CategoryAxis
            {
                Position = AxisPosition.Bottom,
                IsAxisVisible = false,
                IsZoomEnabled = false, IsPanEnabled = false, GapWidth = 10
            };
            result.Axes.Add(dayAxisX);

            // Bars never go below zero. MaximumPadding of 0.06 leaves 6% headroom above the
            // tallest bar, and MinimumPadding of 0 keeps bars on the baseline.
            var dayAxisY = new LinearAxis
            {
                IsAxisVisible = true,
                AbsoluteMinimum = 0,
                MaximumPadding = 0.06,
                MinimumPadding = 0,
                Position = AxisPosition.Left,
                IsZoomEnabled = false,
                IsPanEnabled = true,
                TextColor = OxyColor.FromRgb(0, 255, 0),
                MajorGridlineColor = OxyColor.FromArgb(1, 0, 0, 0)
            };
            result.Axes.Add(dayAxisY);

            var currentModel = _CurrentModel;
            // Maps the period to a view-model command: res10m to 24 hours, res1h to 7 days, res3h
            // to 30 days, res10y to 365 days. The call blocks until the command finishes, so the
            // refresh and reads below see the new period.
            _CurrentModel.Commands[
               ms_currentPeriod == eSequencePeriod.res10m
                  ? eChartCmdId.Set24HoursPeriod
                  : ms_currentPeriod == eSequencePeriod.res1h
                     ? eChartCmdId.Set7DaysPeriod
                     : ms_currentPeriod == eSequencePeriod.res3h
                        ? eChartCmdId.Set30DaysPeriod
                        : ms_currentPeriod == eSequencePeriod.res10y
                           ? eChartCmdId.Set365DayPeriod
                           : throw new ArgumentOutOfRangeException(nameof(ms_currentPeriod))
            ].Execute(new CancellationTokenSource().Token).GetAwaiter().GetResult();
            currentModel.Refresh();
            // The i-th label goes into the TextView whose id ResourceHelper gives for index i and
            // the current period.
            int i = 0;
            foreach (var item in currentModel.XLabels)
            {
                m_mainView.FindViewById<TextView>(ResourceHelper.ChartLabelViewId(i, ms_currentPeriod)).Text = item;
                i++;
            }

            // The model is attached before its series are added, so an empty data set still leaves
            // a blank chart with axes instead of the previous one.
            switch (ms_currentPeriod)
            {
                case eSequencePeriod.res10m:
                    m_dayPlotView.Model = result;
                    break;
                case eSequencePeriod.res1h:
                    m_weekPlotView.Model = result;
                    break;
                case eSequencePeriod.res3h:
                    m_monthPlotView.Model = result;
                    break;
                case eSequencePeriod.res10y:
                    m_yearPlotView.Model = result;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (currentModel.YValues.Count == 0)
                return;

            // Each key of YValues becomes its own column series, taken in descending key order.
            // Within a category, columns are placed in that order.
            foreach (var item in currentModel.YValues.OrderByDescending(x=>x.Key))
            {
                var series1 = new ColumnSeries
                {
                    Title = "Series 1",
                    FillColor = OxyColor.FromRgb(Resources.GetColor(Resource.Color.HeatingGreen).R, Resources.GetColor(Resource.Color.HeatingGreen).G, Resources.GetColor(Resource.Color.HeatingGreen).B),
                    StrokeColor = OxyColor.FromRgb(Resources.GetColor(Resource.Color.HeatingGreen).R, Resources.GetColor(Resource.Color.HeatingGreen).G, Resources.GetColor(Resource.Color.HeatingGreen).B),
                    Background = OxyColor.FromArgb(1, 0, 0, 0)
                };
                // Each value is cast to double. A category index of -1 lets OxyPlot place the
                // column by its position in the series.
                foreach (var itm in currentModel.YValues[item.Key])
                    series1.Items.Add(new ColumnItem((double)itm, -1));
                result.Series.Add(series1);
            }
        }

        /// <summary>
        /// Shows only the layout of the current period and hides the other three. An unknown period
        /// leaves visibility unchanged.
        /// </summary>
        private void _SetChartVisible()
        {
            switch (ms_currentPeriod)
            {
                case eSequencePeriod.res10m:
                    m_chartDay.Visibility = ViewStates.Visible;
                    m_chartWeek.Visibility = ViewStates.Gone;
                    m_chartMonth.Visibility = ViewStates.Gone;
                    m_chartYear.Visibility = ViewStates.Gone;
                    break;
                case eSequencePeriod.res1h:
                    m_chartDay.Visibility = ViewStates.Gone;
                    m_chartWeek.Visibility = ViewStates.Visible;
                    m_chartMonth.Visibility = ViewStates.Gone;
                    m_chartYear.Visibility = ViewStates.Gone;
                    break;
                case eSequencePeriod.res3h:
                    m_chartDay.Visibility = ViewStates.Gone;
                    m_chartWeek.Visibility = ViewStates.Gone;
                    m_chartMonth.Visibility = ViewStates.Visible;
                    m_chartYear.Visibility = ViewStates.Gone;
                    break;
                case eSequencePeriod.res10y:
                    m_chartDay.Visibility = ViewStates.Gone;
                    m_chartWeek.Visibility = ViewStates.Gone;
                    m_chartMonth.Visibility = ViewStates.Gone;
                    m_chartYear.Visibility = ViewStates.Visible;
                    break;
            }
        }

        bool IBarCommandHandler.OnCommand(eBarCommand command)
        {
            // Only ShowInfo is handled. Returning false leaves other commands to the caller.
            if (command != eBarCommand.ShowInfo)
                return false;

            // The info text matches the unit currently shown.
            MessageBox.ShowInfo(Activity, ChartViewModels._.ShowAsCurrency ? Resources.GetString(Resource.String.virtualExpert_chart_info_currency) : Resources.GetString(Resource.String.virtualExpert_chart_info_kWh), null);
            return true;
        }
    }
}
