namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A numeric value with the range and step it may take.
    /// </summary>
    public class NumericVariableDTO
    {
        public decimal Value { get; set; }

        public decimal Min { get; set; }

        public decimal Max { get; set; }

        public decimal Step { get; set; }
    }
}
