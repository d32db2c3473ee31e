namespace QuanoLin.Mobile.Presentation.Site
{
    public enum eSiteViewModelValidationResult : byte
    {
        Ok,
        CountryIsMandatory,
        Admin1IsMandatory,
        Admin2IsMandatory,
        CityIsMandatory,
        AddressIsMandatory
    }
}
