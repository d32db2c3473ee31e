using System.Collections.Generic;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A consumption report sequence: the values of one kind over one period.
    /// </summary>
    public class SequenceDTO
    {
        public eSequenceKindDTO Kind { get; set; }

        public eSequencePeriodDTO Period { get; set; }

        public IList<decimal> Values { get; set; }
    }
}
