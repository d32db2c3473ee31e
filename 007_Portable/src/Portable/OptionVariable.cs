/*
 * Enum-valued setting that holds a current value and the list of values it may take.
 */
using System.Collections.Generic;
using System.Linq;
using UtilsLite;

namespace QuanoLin.Mobile.Entities
{
    public class OptionVariable<TEnum> : ICloneable
        where TEnum : struct, System.IComparable, System.IFormattable
    {
        public OptionVariable()
        {
            AllowedOptions = new List<TEnum>();
        }

        /// <summary>
        /// ToList copies the options into a new list, and a null array or sequence throws
        /// ArgumentNullException.
        /// </summary>
        public OptionVariable(TEnum value, params TEnum[] allowedOptions)
        {
            Value = value;
            AllowedOptions = allowedOptions.ToList();
        }

        public OptionVariable(TEnum value, IEnumerable<TEnum> allowedOptions)
        {
            Value = value;
            AllowedOptions = allowedOptions.ToList();
        }

        public IList<TEnum> AllowedOptions { get; set; }

        /// <summary>
        /// Nothing here checks that Value is in AllowedOptions.
        /// </summary>
        public TEnum Value { get; set; }

        public OptionVariable<TEnum> Clone()
        {
            // The constructor copies AllowedOptions, so the clone's list is independent of this
            // one.
            return new OptionVariable<TEnum>(Value, AllowedOptions);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
