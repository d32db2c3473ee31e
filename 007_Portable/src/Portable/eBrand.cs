/*
 * Two brand codes, 1 and 2, each with one alias.
 */
namespace QuanoLin.Mobile.Entities
{
    public enum eBrand
    {
        Syvono = 1,
        Melsavik = 2,
        Velis = Syvono,
        Andris2Lux = Melsavik
    }
}
