namespace QuanoLin.Mobile.Presentation.Site
{
    public enum eSiteViewModelValidationResult : byte
    {
        Success,
        NullCountry,
        NullAdmin1,
        NullAdmin2,
        NullCity,
        NullAddress
    }
}
