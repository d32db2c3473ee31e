namespace QuanoLin.Mobile.Presentation.Site
{
    public enum eSiteCmdId : byte
    {
        GetCountryList,
        GetAdmin1List,
        GetAdmin2List,
        GetCityList,
        GetGeoNames = GetCountryList
    }
}
