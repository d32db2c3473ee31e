namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The comfort and reduced temperatures of an Slp plant; the reduced one stays unset when it does not change.
    /// </summary>
    public class ComfortAndReducedTempDTO
    {
        public decimal? Comfort { get; set; }

        public decimal? Reduced { get; set; }

        public ComfortAndReducedTempDTO WithComfort(decimal comfort)
        {
            Comfort = comfort;
            return this;
        }

        public ComfortAndReducedTempDTO WithReduced(decimal reduced)
        {
            Reduced = reduced;
            return this;
        }
    }
}
