namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The currency of a plant's energy prices.
    /// </summary>
    /// <remarks>
    /// Mirrors the member names of QuanoLin.Mobile.Entities.eCurrency, so EnumMapper maps the two by name.
    /// </remarks>
    public enum eCurrencyDTO
    {
        ArgentinePeso = 1,
        Euro = 2,
        BelarusianRuble = 3,
        ChineseYuan = 4,
        CroatianKuna = 5,
        CzechKoruna = 6,
        DanishKrone = 7,
        HongKongDollar = 8,
        HungarianForint = 9,
        IranianRial = 10,
        KazakhstaniTenge = 11,
        SwissFranc = 12,
        MacanesePataca = 13,
        PolishZwoty = 14,
        RomanianLeu = 15,
        RussianRuble = 16,
        TurkishLira = 17,
        UkrainianHryvnia = 18,
        BritishPound = 19,
        UnitedStatesDollar = 20
    }
}
