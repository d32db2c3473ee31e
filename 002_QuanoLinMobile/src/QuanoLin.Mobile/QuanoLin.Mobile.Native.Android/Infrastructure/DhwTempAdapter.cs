/*
 * Backs an Android list of selectable temperatures, built from a NumericVariable's Min, Max and
 * Step, and highlights the row matching its Value. The constructor fills the list once. GetView
 * formats each row and colours it using the activity's style sheet. GetIndexOf and GetValue map
 * between temperatures and list positions.
 */
using BrineNex.Mobile.Infrastructure;
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Entities;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Patterns;
using QuanoLin.Mobile.Presentation.Styles;

namespace QuanoLin.Mobile.Infrastructure
{
    public class DhwTempAdapter : BaseAdapter<double>, IListAdapterEx
    {
        private readonly Activity           m_context;
        private readonly List<double>       m_items;
        private readonly double             m_selectedTemp;
        private readonly IStyleSheet        m_styleSheet;
        private readonly double             m_step;
        
        private const    int                k_numberOfElementsToAdd = 10;
        
        private readonly Injectable<IAppSettings> m_appSettings = new Injectable<IAppSettings>();

        public DhwTempAdapter(Activity context, NumericVariable editingTemp)
        {
            m_context         = context;
            m_selectedTemp    = editingTemp.Value;
            m_step            = editingTemp.Step;

            m_items           = new List<double>();
            var min           = editingTemp.Min;
            var max           = editingTemp.Max;
            // The context must be a FragmentActivityBase; any other Activity makes this cast throw
            // InvalidCastException.
            m_styleSheet      = ((FragmentActivityBase)context).StyleSheet;


            // Min is always included when it is ≤ Max. Max is included only if repeated addition
            // of the step reaches it within floating-point rounding. For example, Min 40, Max 42,
            // Step 0.5 gives 40, 40.5, 41, 41.5, 42. Step must be positive for the loop to end.
            for (var temp = min; temp <= max; temp = temp + m_step)
            {
                m_items.Add(temp);
                
            }
        }

        public int GetIndexOf(double num)
        {
            if (m_items == null)
            {
                return -1;
            }

            // IndexOf uses exact double equality, so a value that differs by rounding returns -1,
            // even where GetView's tolerance would mark it as selected.
            return m_items.IndexOf(num);
        }
        
        public double GetValue(int position)
        {
            return this[position];
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override double this[int position] => m_items[position];

        public override int Count => m_items.Count;            

        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            // A recycled convertView is reused as is, so both the text and the background must be
            // set below on every call.
            var rowView  = convertView ?? m_context.LayoutInflater.Inflate(Resource.Layout.SingleTempListItem, null);
            var text     = rowView.FindViewById<TextView>(Resource.Id.FormatTemperature);

                text.Text = UIHelper.FormatTemperatureWithoutUnitLabel(m_items[position]);

            // A 1e-07 tolerance is used rather than ==, because items built by adding the step
            // repeatedly may differ from the selected value by rounding.
            rowView.SetBackgroundColor(Math.Abs(m_items[position]-m_selectedTemp) < 1e-07
                ? m_styleSheet.SelectedListItemBkColor.FromHexString()
                : m_styleSheet.UnselectedListItemBkColor.FromHexString());

            FontManager.Current.SetTypeface(text);
            return rowView;
        }
    }
}
