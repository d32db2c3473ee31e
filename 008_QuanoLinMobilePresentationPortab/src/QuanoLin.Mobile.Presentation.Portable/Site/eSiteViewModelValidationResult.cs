/*
 * Byte-sized validation outcomes: Ok (0), or one mandatory field from country (1) to address (5).
 * The second group only adds aliases, so NullCity equals CityIsMandatory (4).
 */
namespace QuanoLin.Mobile.Presentation.Site
{
    public enum eSiteViewModelValidationResult : byte
    {
        Ok,
        CountryIsMandatory,
        Admin1IsMandatory,
        Admin2IsMandatory,
        CityIsMandatory,
        AddressIsMandatory,
        Success = Ok,
        NullCountry = CountryIsMandatory,
        NullAdmin1 = Admin1IsMandatory,
        NullAdmin2 = Admin2IsMandatory,
        NullCity = CityIsMandatory,
        NullAddress = AddressIsMandatory
    }
}
