namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// Where a plant's weather comes from (values 0..2).
    /// </summary>
    public enum eWeatherProviderDTO
    {
        NoProvider = 0
    }
}
