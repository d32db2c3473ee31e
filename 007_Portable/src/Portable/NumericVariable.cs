/*
 * Mutable numeric setting with a range, a step and a current value.
 */
using UtilsLite;

namespace QuanoLin.Mobile.Entities
{
    public class NumericVariable : ICloneable
    {
        public NumericVariable()
        {            
        }

        /// <summary>
        /// Stores the values as given; nothing here checks that min ≤ value ≤ max or that step is
        /// positive.
        /// </summary>
        public NumericVariable(double min, double max, double value, double step)
        {
            Step = step;
            Min = min;
            Max = max;
            Value = value;
        }

        public double Step { get; set; }

        public double Min { get; set; }

        public double Max { get; set; }

        public double Value { get; set; }

        public NumericVariable Clone()
        {
            return new NumericVariable(Min, Max, Value, Step);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Changes this instance and returns it for chaining; call Clone first to leave the
        /// original untouched.
        /// </summary>
        public NumericVariable WithValue(double value)
        {
            Value = value;
            return this;
        }
    }
}
