/*
 * Market codes 0 to 10, with Undefined as the default and two aliases.
 */
namespace QuanoLin.Mobile.Entities
{
    public enum eWheMarket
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
        MktCn = 10,
        TwentyFour = MktIn,
        TwentyTwo = MktRu
    }
}
