namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The market a water heater is made for.
    /// </summary>
    /// <remarks>
    /// Mirrors the member names of QuanoLin.Mobile.Entities.eWheMarket, so EnumMapper maps the two by name.
    /// </remarks>
    public enum eWheMarketDTO
    {
        Undefined = 0,
        MktEu = 1,
        MktUk = 2,
        MktRu = 3,
        MktSp = 4,
        MktFr = 5,
        MktOc = 6,
        MktIn = 7,
        MktVn = 8,
        MktSr = 9,
        MktCn = 10
    }
}
