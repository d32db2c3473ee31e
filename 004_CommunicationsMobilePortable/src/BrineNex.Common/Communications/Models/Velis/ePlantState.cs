namespace BrineNex.Common.Communications.Models.Velis
{
    /// <summary>
    /// The heating state a Velis plant reports in <see cref="PlantDataDTO.State"/>
    /// (same values as QuanoLin.Mobile.Entities.eVelisPlantState).
    /// </summary>
    public enum ePlantState
    {
        IDLE = 0,
        HEATING = 1
    }
}
