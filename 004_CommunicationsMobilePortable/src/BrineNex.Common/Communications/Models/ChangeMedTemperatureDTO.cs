namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A change of the requested temperature of a Med plant, with the eco state it is asked in.
    /// </summary>
    public class ChangeMedTemperatureDTO
    {
        public bool EcoActive { get; set; }

        public decimal NewValue { get; set; }

        public decimal OldValue { get; set; }

        public ChangeMedTemperatureDTO WithEcoActive(bool ecoActive)
        {
            EcoActive = ecoActive;
            return this;
        }

        public ChangeMedTemperatureDTO WithNewValue(decimal newValue)
        {
            NewValue = newValue;
            return this;
        }

        public ChangeMedTemperatureDTO WithOldValue(decimal oldValue)
        {
            OldValue = oldValue;
            return this;
        }
    }
}
