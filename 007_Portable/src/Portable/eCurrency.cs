/*
 * Numeric codes for currencies and price labels, stored as text. Codes 1 to 20 are the currencies,
 * codes 21 to 32 are extra labels, and every other member is an alias.
 */
using SQLite;

namespace QuanoLin.Mobile.Entities
{
    /// <summary>
    /// http://www.xe.com/iso4217.php
    /// </summary>
    [StoreAsText]
    public enum eCurrency
    {
        /// <summary>
        /// Codes start at 1, so an unset eCurrency value, such as a new Plant's Currency, holds 0,
        /// which names no member.
        /// </summary>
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
        UnitedStatesDollar = 20,
        /// <summary>
        /// These three-letter code aliases share values with the names above and add no new codes.
        /// </summary>
        ARS = ArgentinePeso,
        EUR = Euro,
        BYN = BelarusianRuble,
        CNY = ChineseYuan,
        HRK = CroatianKuna,
        CZK = CzechKoruna,
        DKK = DanishKrone,
        HKD = HongKongDollar,
        HUF = HungarianForint,
        IRR = IranianRial,
        KZT = KazakhstaniTenge,
        ChF = SwissFranc,
        MOP = MacanesePataca,
        PLN = PolishZwoty,
        RON = RomanianLeu,
        RUB = RussianRuble,
        TRY = TurkishLira,
        UAH = UkrainianHryvnia,
        GBP = BritishPound,
        USD = UnitedStatesDollar,
        /// <summary>
        /// Alternative spellings, which also share existing values.
        /// </summary>
        Zloty = PolishZwoty,
        Korona = CzechKoruna,
        Forint = HungarianForint,
        Kuna = CroatianKuna,
        Rouble = RussianRuble,
        UKPound = BritishPound,
        Leu = RomanianLeu,
        // labels of CurrencyTextProvider that name none of the currencies above
        Lev = 21,
        Dinar = 22,
        Africa = 23,
        Asia = 24,
        Imp = 25,
        USEuro = 26,
        /// <summary>
        /// Euro5 to Euro30 run in steps of five over codes 27 to 32.
        /// </summary>
        Euro5 = 27,
        Euro10 = 28,
        Euro15 = 29,
        Euro20 = 30,
        Euro25 = 31,
        Euro30 = 32
    }
}
