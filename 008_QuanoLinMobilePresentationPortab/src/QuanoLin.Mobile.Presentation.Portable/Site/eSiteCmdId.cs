/*
 * Byte-sized site list commands from 0 to 3. Each Get name is an alias, so GetGeoNames and
 * GetCountryList both equal FillCountryList (0).
 */
namespace QuanoLin.Mobile.Presentation.Site
{
    public enum eSiteCmdId : byte
    {
        FillCountryList,
        FillAdmin1List,
        FillAdmin2List,
        FillCityList,
        GetCountryList = FillCountryList,
        GetAdmin1List = FillAdmin1List,
        GetAdmin2List = FillAdmin2List,
        GetCityList = FillCityList,
        GetGeoNames = FillCountryList
    }
}
