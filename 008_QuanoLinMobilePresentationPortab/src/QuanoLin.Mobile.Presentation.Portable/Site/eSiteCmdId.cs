namespace QuanoLin.Mobile.Presentation.Site
{
    public enum eSiteCmdId : byte
    {
        FillCountryList,
        FillAdmin1List,
        FillAdmin2List,
        FillCityList
    }
}
