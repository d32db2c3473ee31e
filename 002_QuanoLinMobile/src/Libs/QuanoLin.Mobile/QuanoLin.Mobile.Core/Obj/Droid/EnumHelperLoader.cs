/*
 * Builds an ordered array of value/name pairs for each of a series of enum types and passes it to
 * EnumHelper.Register, together with a flag and one extra value of the same type. All of this
 * happens in the static method Load, which makes one Register call per type in a fixed textual
 * order and keeps no state of its own. Each array is built the same way. A List<object> of boxed
 * enum values, written as literal numbers cast to the enum, is projected with Select into
 * Pair<object, string> entries whose string is the value's ToString(), then turned into an array
 * with ToArray. A member is in a table only if its number is listed here.
 */
namespace QuanoLin.Mobile
{
    using System.Collections.Generic;
    using System.Linq;
    using BrineNex.Common.Communications;
    using BrineNex.Common.Communications.Models;
    using BrineNex.Common.Communications.Models.Remote;
    using BrineNex.Common.TimeProg;
    using BrineNex.Mobile.WiFiConfiguration;
    using QuanoLin.Mobile.Core;
    using QuanoLin.Mobile.Entities;
    using QuanoLin.Mobile.Presentation.Home;
    using QuanoLin.Mobile.Presentation.Reports;
    using QuanoLin.Mobile.Presentation.Site;
    using UtilsLite;
    using WiFiCountry = BrineNex.Mobile.WiFiConfiguration.eCountry;
    using EntityCountry = QuanoLin.Mobile.Entities.eCountry;

    /// <summary>
    /// Static holder with no fields. Load is its only member, so the registrations below happen
    /// only when Load is called.
    /// </summary>
    public static class EnumHelperLoader
    {
        /// <summary>
        /// Runs every Register call in order, and each call builds a new List, projection and
        /// array. Calling Load again repeats all of them with new arrays. The first TypeInfo
        /// argument is false in every call except the one for eAppOptions. In every call the last
        /// argument is a value that does not appear in that call's list.
        /// </summary>
        public static void Load()
        {
            // Each call below follows this pattern. The List capacity equals the number of listed
            // values (4 here). The lambda parameter j is the boxed enum, so j.ToString() gives the
            // member name for a defined value or the decimal digits for an undefined one. The
            // trailing (eSystemTypeDTO)0 lies just below the listed range 1 to 4.
            EnumHelper.Register(
                typeof(eSystemTypeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(4) { (eSystemTypeDTO)1, (eSystemTypeDTO)2, (eSystemTypeDTO)3, (eSystemTypeDTO)4 }, j => new Pair<object, string>(j, j.ToString()))), (eSystemTypeDTO)0));
            // Twenty-four values, 1 through 24 with no gaps, with capacity 24. The trailing 0 is
            // again outside the listed range.
            EnumHelper.Register(
                typeof(eActionKindDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(24) { (eActionKindDTO)1, (eActionKindDTO)2, (eActionKindDTO)3, (eActionKindDTO)4, (eActionKindDTO)5, (eActionKindDTO)6, (eActionKindDTO)7, (eActionKindDTO)8, (eActionKindDTO)9, (eActionKindDTO)10, (eActionKindDTO)11, (eActionKindDTO)12, (eActionKindDTO)13, (eActionKindDTO)14, (eActionKindDTO)15, (eActionKindDTO)16, (eActionKindDTO)17, (eActionKindDTO)18, (eActionKindDTO)19, (eActionKindDTO)20, (eActionKindDTO)21, (eActionKindDTO)22, (eActionKindDTO)23, (eActionKindDTO)24 }, j => new Pair<object, string>(j, j.ToString()))), (eActionKindDTO)0));
            // The listed range starts at 0 (0 to 5), so 0 is a real entry here. The trailing value
            // is therefore 6, one past the top, instead of 0.
            EnumHelper.Register(
                typeof(eBoilerVersionDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(6) { (eBoilerVersionDTO)0, (eBoilerVersionDTO)1, (eBoilerVersionDTO)2, (eBoilerVersionDTO)3, (eBoilerVersionDTO)4, (eBoilerVersionDTO)5 }, j => new Pair<object, string>(j, j.ToString()))), (eBoilerVersionDTO)6));
            // Twenty values, 1 to 20, with a trailing 0. The same 1 to 20 list with a trailing 0
            // appears later for eCurrency, so the two tables match only while both lists are
            // edited together.
            EnumHelper.Register(
                typeof(eCurrencyDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(20) { (eCurrencyDTO)1, (eCurrencyDTO)2, (eCurrencyDTO)3, (eCurrencyDTO)4, (eCurrencyDTO)5, (eCurrencyDTO)6, (eCurrencyDTO)7, (eCurrencyDTO)8, (eCurrencyDTO)9, (eCurrencyDTO)10, (eCurrencyDTO)11, (eCurrencyDTO)12, (eCurrencyDTO)13, (eCurrencyDTO)14, (eCurrencyDTO)15, (eCurrencyDTO)16, (eCurrencyDTO)17, (eCurrencyDTO)18, (eCurrencyDTO)19, (eCurrencyDTO)20 }, j => new Pair<object, string>(j, j.ToString()))), (eCurrencyDTO)0));
            // Three entries, 1 to 3. Select keeps the list order, so the array reaches Register as
            // 1, 2, 3.
            EnumHelper.Register(
                typeof(eDataItemKindDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(3) { (eDataItemKindDTO)1, (eDataItemKindDTO)2, (eDataItemKindDTO)3 }, j => new Pair<object, string>(j, j.ToString()))), (eDataItemKindDTO)0));
            // Because 0 is listed (0 to 5), the trailing value is -1. Casting a negative int to an
            // enum compiles whether or not a member has that value.
            EnumHelper.Register(
                typeof(eDhwModeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(6) { (eDhwModeDTO)0, (eDhwModeDTO)1, (eDhwModeDTO)2, (eDhwModeDTO)3, (eDhwModeDTO)4, (eDhwModeDTO)5 }, j => new Pair<object, string>(j, j.ToString()))), (eDhwModeDTO)(-1)));
            // Four values, 1 to 4, with a trailing 0. This is the same shape as the
            // eSequencePeriodDTO call further down.
            EnumHelper.Register(
                typeof(eEnergyAccountPeriodDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(4) { (eEnergyAccountPeriodDTO)1, (eEnergyAccountPeriodDTO)2, (eEnergyAccountPeriodDTO)3, (eEnergyAccountPeriodDTO)4 }, j => new Pair<object, string>(j, j.ToString()))), (eEnergyAccountPeriodDTO)0));
            // Nineteen values, 1 to 19, with capacity 19. A new member must be added to the list
            // to reach the array. Raising the capacity only keeps preallocation exact, since List
            // grows past it anyway.
            EnumHelper.Register(
                typeof(eEnergyUsageDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(19) { (eEnergyUsageDTO)1, (eEnergyUsageDTO)2, (eEnergyUsageDTO)3, (eEnergyUsageDTO)4, (eEnergyUsageDTO)5, (eEnergyUsageDTO)6, (eEnergyUsageDTO)7, (eEnergyUsageDTO)8, (eEnergyUsageDTO)9, (eEnergyUsageDTO)10, (eEnergyUsageDTO)11, (eEnergyUsageDTO)12, (eEnergyUsageDTO)13, (eEnergyUsageDTO)14, (eEnergyUsageDTO)15, (eEnergyUsageDTO)16, (eEnergyUsageDTO)17, (eEnergyUsageDTO)18, (eEnergyUsageDTO)19 }, j => new Pair<object, string>(j, j.ToString()))), (eEnergyUsageDTO)0));
            // Three values, 1 to 3, with a trailing 0.
            EnumHelper.Register(
                typeof(eErrorEventKindDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(3) { (eErrorEventKindDTO)1, (eErrorEventKindDTO)2, (eErrorEventKindDTO)3 }, j => new Pair<object, string>(j, j.ToString()))), (eErrorEventKindDTO)0));
            // The smallest case: one entry, 0, so the array holds a single pair, and the trailing
            // value is 1.
            EnumHelper.Register(
                typeof(eFuncStepTypeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(1) { (eFuncStepTypeDTO)0 }, j => new Pair<object, string>(j, j.ToString()))), (eFuncStepTypeDTO)1));
            // Eight values, 0 to 7. Since 0 is taken, the trailing value is -1.
            EnumHelper.Register(
                typeof(eGasEnergyUnitDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(8) { (eGasEnergyUnitDTO)0, (eGasEnergyUnitDTO)1, (eGasEnergyUnitDTO)2, (eGasEnergyUnitDTO)3, (eGasEnergyUnitDTO)4, (eGasEnergyUnitDTO)5, (eGasEnergyUnitDTO)6, (eGasEnergyUnitDTO)7 }, j => new Pair<object, string>(j, j.ToString()))), (eGasEnergyUnitDTO)(-1)));
            // Five values, 0 to 4, with a trailing -1.
            EnumHelper.Register(
                typeof(eGasTypeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(5) { (eGasTypeDTO)0, (eGasTypeDTO)1, (eGasTypeDTO)2, (eGasTypeDTO)3, (eGasTypeDTO)4 }, j => new Pair<object, string>(j, j.ToString()))), (eGasTypeDTO)(-1)));
            // Seven values, 1 to 7, with a trailing 0.
            EnumHelper.Register(
                typeof(eGeofenceEventDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(7) { (eGeofenceEventDTO)1, (eGeofenceEventDTO)2, (eGeofenceEventDTO)3, (eGeofenceEventDTO)4, (eGeofenceEventDTO)5, (eGeofenceEventDTO)6, (eGeofenceEventDTO)7 }, j => new Pair<object, string>(j, j.ToString()))), (eGeofenceEventDTO)0));
            // Six values, 0 to 5, with a trailing -1. The eBoilerVersionDTO call has the same 0 to
            // 5 list but uses 6, so the trailing value cannot be worked out from the list alone.
            EnumHelper.Register(
                typeof(eGeonameKindDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(6) { (eGeonameKindDTO)0, (eGeonameKindDTO)1, (eGeonameKindDTO)2, (eGeonameKindDTO)3, (eGeonameKindDTO)4, (eGeonameKindDTO)5 }, j => new Pair<object, string>(j, j.ToString()))), (eGeonameKindDTO)(-1)));
            // Three values, 1 to 3, with a trailing 0.
            EnumHelper.Register(
                typeof(eGwLinkTypeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(3) { (eGwLinkTypeDTO)1, (eGwLinkTypeDTO)2, (eGwLinkTypeDTO)3 }, j => new Pair<object, string>(j, j.ToString()))), (eGwLinkTypeDTO)0));
            // Six values, 1 to 6, with a trailing 0.
            EnumHelper.Register(
                typeof(eGwRegistrationFailureDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(6) { (eGwRegistrationFailureDTO)1, (eGwRegistrationFailureDTO)2, (eGwRegistrationFailureDTO)3, (eGwRegistrationFailureDTO)4, (eGwRegistrationFailureDTO)5, (eGwRegistrationFailureDTO)6 }, j => new Pair<object, string>(j, j.ToString()))), (eGwRegistrationFailureDTO)0));
            // Six values, 1 to 6, with a trailing 0. This is the same shape as the previous call
            // but a different enum type, so each one gets its own table.
            EnumHelper.Register(
                typeof(eGwResetTypeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(6) { (eGwResetTypeDTO)1, (eGwResetTypeDTO)2, (eGwResetTypeDTO)3, (eGwResetTypeDTO)4, (eGwResetTypeDTO)5, (eGwResetTypeDTO)6 }, j => new Pair<object, string>(j, j.ToString()))), (eGwResetTypeDTO)0));
            // Five values, 1 to 5, with a trailing 0.
            EnumHelper.Register(
                typeof(eGwSystemTypeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(5) { (eGwSystemTypeDTO)1, (eGwSystemTypeDTO)2, (eGwSystemTypeDTO)3, (eGwSystemTypeDTO)4, (eGwSystemTypeDTO)5 }, j => new Pair<object, string>(j, j.ToString()))), (eGwSystemTypeDTO)0));
            // Six values, 0 to 5, with a trailing 6, one past the top.
            EnumHelper.Register(
                typeof(eHpSystemHydraulicSchemeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(6) { (eHpSystemHydraulicSchemeDTO)0, (eHpSystemHydraulicSchemeDTO)1, (eHpSystemHydraulicSchemeDTO)2, (eHpSystemHydraulicSchemeDTO)3, (eHpSystemHydraulicSchemeDTO)4, (eHpSystemHydraulicSchemeDTO)5 }, j => new Pair<object, string>(j, j.ToString()))), (eHpSystemHydraulicSchemeDTO)6));
            // Three values, 0 to 2, with a trailing -1.
            EnumHelper.Register(
                typeof(eHybridSystemHybridModeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(3) { (eHybridSystemHybridModeDTO)0, (eHybridSystemHybridModeDTO)1, (eHybridSystemHybridModeDTO)2 }, j => new Pair<object, string>(j, j.ToString()))), (eHybridSystemHybridModeDTO)(-1)));
            // Three values, 0 to 2, but here the trailing value is 3 rather than -1.
            EnumHelper.Register(
                typeof(eHybridSystemHydraulicSchemeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(3) { (eHybridSystemHydraulicSchemeDTO)0, (eHybridSystemHydraulicSchemeDTO)1, (eHybridSystemHydraulicSchemeDTO)2 }, j => new Pair<object, string>(j, j.ToString()))), (eHybridSystemHydraulicSchemeDTO)3));
            // Three values, 0 to 2, with a trailing -1.
            EnumHelper.Register(
                typeof(eHybridTankChargeModeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(3) { (eHybridTankChargeModeDTO)0, (eHybridTankChargeModeDTO)1, (eHybridTankChargeModeDTO)2 }, j => new Pair<object, string>(j, j.ToString()))), (eHybridTankChargeModeDTO)(-1)));
            // Two values, 0 and 1, with a trailing 2.
            EnumHelper.Register(
                typeof(eMeasurementSystemDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(2) { (eMeasurementSystemDTO)0, (eMeasurementSystemDTO)1 }, j => new Pair<object, string>(j, j.ToString()))), (eMeasurementSystemDTO)2));
            // The largest table. It lists 1 to 131, then 133 to 274, skipping 132, which gives 131
            // + 142 = 273 entries and matches capacity 273. No pair for 132 reaches Register. A
            // member with that number would have to be inserted between 131 and 133, raising the
            // count to 274.
            EnumHelper.Register(
                typeof(eMenuItemDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(273) { (eMenuItemDTO)1, (eMenuItemDTO)2, (eMenuItemDTO)3, (eMenuItemDTO)4, (eMenuItemDTO)5, (eMenuItemDTO)6, (eMenuItemDTO)7, (eMenuItemDTO)8, (eMenuItemDTO)9, (eMenuItemDTO)10, (eMenuItemDTO)11, (eMenuItemDTO)12, (eMenuItemDTO)13, (eMenuItemDTO)14, (eMenuItemDTO)15, (eMenuItemDTO)16, (eMenuItemDTO)17, (eMenuItemDTO)18, (eMenuItemDTO)19, (eMenuItemDTO)20, (eMenuItemDTO)21, (eMenuItemDTO)22, (eMenuItemDTO)23, (eMenuItemDTO)24, (eMenuItemDTO)25, (eMenuItemDTO)26, (eMenuItemDTO)27, (eMenuItemDTO)28, (eMenuItemDTO)29, (eMenuItemDTO)30, (eMenuItemDTO)31, (eMenuItemDTO)32, (eMenuItemDTO)33, (eMenuItemDTO)34, (eMenuItemDTO)35, (eMenuItemDTO)36, (eMenuItemDTO)37, (eMenuItemDTO)38, (eMenuItemDTO)39, (eMenuItemDTO)40, (eMenuItemDTO)41, (eMenuItemDTO)42, (eMenuItemDTO)43, (eMenuItemDTO)44, (eMenuItemDTO)45, (eMenuItemDTO)46, (eMenuItemDTO)47, (eMenuItemDTO)48, (eMenuItemDTO)49, (eMenuItemDTO)50, (eMenuItemDTO)51, (eMenuItemDTO)52, (eMenuItemDTO)53, (eMenuItemDTO)54, (eMenuItemDTO)55, (eMenuItemDTO)56, (eMenuItemDTO)57, (eMenuItemDTO)58, (eMenuItemDTO)59, (eMenuItemDTO)60, (eMenuItemDTO)61, (eMenuItemDTO)62, (eMenuItemDTO)63, (eMenuItemDTO)64, (eMenuItemDTO)65, (eMenuItemDTO)66, (eMenuItemDTO)67, (eMenuItemDTO)68, (eMenuItemDTO)69, (eMenuItemDTO)70, (eMenuItemDTO)71, (eMenuItemDTO)72, (eMenuItemDTO)73, (eMenuItemDTO)74, (eMenuItemDTO)75, (eMenuItemDTO)76, (eMenuItemDTO)77, (eMenuItemDTO)78, (eMenuItemDTO)79, (eMenuItemDTO)80, (eMenuItemDTO)81, (eMenuItemDTO)82, (eMenuItemDTO)83, (eMenuItemDTO)84, (eMenuItemDTO)85, (eMenuItemDTO)86, (eMenuItemDTO)87, (eMenuItemDTO)88, (eMenuItemDTO)89, (eMenuItemDTO)90, (eMenuItemDTO)91, (eMenuItemDTO)92, (eMenuItemDTO)93, (eMenuItemDTO)94, (eMenuItemDTO)95, (eMenuItemDTO)96, (eMenuItemDTO)97, (eMenuItemDTO)98, (eMenuItemDTO)99, (eMenuItemDTO)100, (eMenuItemDTO)101, (eMenuItemDTO)102, (eMenuItemDTO)103, (eMenuItemDTO)104, (eMenuItemDTO)105, (eMenuItemDTO)106, (eMenuItemDTO)107, (eMenuItemDTO)108, (eMenuItemDTO)109, (eMenuItemDTO)110, (eMenuItemDTO)111, (eMenuItemDTO)112, (eMenuItemDTO)113, (eMenuItemDTO)114, (eMenuItemDTO)115, (eMenuItemDTO)116, (eMenuItemDTO)117, (eMenuItemDTO)118, (eMenuItemDTO)119, (eMenuItemDTO)120, (eMenuItemDTO)121, (eMenuItemDTO)122, (eMenuItemDTO)123, (eMenuItemDTO)124, (eMenuItemDTO)125, (eMenuItemDTO)126, (eMenuItemDTO)127, (eMenuItemDTO)128, (eMenuItemDTO)129, (eMenuItemDTO)130, (eMenuItemDTO)131, (eMenuItemDTO)133, (eMenuItemDTO)134, (eMenuItemDTO)135, (eMenuItemDTO)136, (eMenuItemDTO)137, (eMenuItemDTO)138, (eMenuItemDTO)139, (eMenuItemDTO)140, (eMenuItemDTO)141, (eMenuItemDTO)142, (eMenuItemDTO)143, (eMenuItemDTO)144, (eMenuItemDTO)145, (eMenuItemDTO)146, (eMenuItemDTO)147, (eMenuItemDTO)148, (eMenuItemDTO)149, (eMenuItemDTO)150, (eMenuItemDTO)151, (eMenuItemDTO)152, (eMenuItemDTO)153, (eMenuItemDTO)154, (eMenuItemDTO)155, (eMenuItemDTO)156, (eMenuItemDTO)157, (eMenuItemDTO)158, (eMenuItemDTO)159, (eMenuItemDTO)160, (eMenuItemDTO)161, (eMenuItemDTO)162, (eMenuItemDTO)163, (eMenuItemDTO)164, (eMenuItemDTO)165, (eMenuItemDTO)166, (eMenuItemDTO)167, (eMenuItemDTO)168, (eMenuItemDTO)169, (eMenuItemDTO)170, (eMenuItemDTO)171, (eMenuItemDTO)172, (eMenuItemDTO)173, (eMenuItemDTO)174, (eMenuItemDTO)175, (eMenuItemDTO)176, (eMenuItemDTO)177, (eMenuItemDTO)178, (eMenuItemDTO)179, (eMenuItemDTO)180, (eMenuItemDTO)181, (eMenuItemDTO)182, (eMenuItemDTO)183, (eMenuItemDTO)184, (eMenuItemDTO)185, (eMenuItemDTO)186, (eMenuItemDTO)187, (eMenuItemDTO)188, (eMenuItemDTO)189, (eMenuItemDTO)190, (eMenuItemDTO)191, (eMenuItemDTO)192, (eMenuItemDTO)193, (eMenuItemDTO)194, (eMenuItemDTO)195, (eMenuItemDTO)196, (eMenuItemDTO)197, (eMenuItemDTO)198, (eMenuItemDTO)199, (eMenuItemDTO)200, (eMenuItemDTO)201, (eMenuItemDTO)202, (eMenuItemDTO)203, (eMenuItemDTO)204, (eMenuItemDTO)205, (eMenuItemDTO)206, (eMenuItemDTO)207, (eMenuItemDTO)208, (eMenuItemDTO)209, (eMenuItemDTO)210, (eMenuItemDTO)211, (eMenuItemDTO)212, (eMenuItemDTO)213, (eMenuItemDTO)214, (eMenuItemDTO)215, (eMenuItemDTO)216, (eMenuItemDTO)217, (eMenuItemDTO)218, (eMenuItemDTO)219, (eMenuItemDTO)220, (eMenuItemDTO)221, (eMenuItemDTO)222, (eMenuItemDTO)223, (eMenuItemDTO)224, (eMenuItemDTO)225, (eMenuItemDTO)226, (eMenuItemDTO)227, (eMenuItemDTO)228, (eMenuItemDTO)229, (eMenuItemDTO)230, (eMenuItemDTO)231, (eMenuItemDTO)232, (eMenuItemDTO)233, (eMenuItemDTO)234, (eMenuItemDTO)235, (eMenuItemDTO)236, (eMenuItemDTO)237, (eMenuItemDTO)238, (eMenuItemDTO)239, (eMenuItemDTO)240, (eMenuItemDTO)241, (eMenuItemDTO)242, (eMenuItemDTO)243, (eMenuItemDTO)244, (eMenuItemDTO)245, (eMenuItemDTO)246, (eMenuItemDTO)247, (eMenuItemDTO)248, (eMenuItemDTO)249, (eMenuItemDTO)250, (eMenuItemDTO)251, (eMenuItemDTO)252, (eMenuItemDTO)253, (eMenuItemDTO)254, (eMenuItemDTO)255, (eMenuItemDTO)256, (eMenuItemDTO)257, (eMenuItemDTO)258, (eMenuItemDTO)259, (eMenuItemDTO)260, (eMenuItemDTO)261, (eMenuItemDTO)262, (eMenuItemDTO)263, (eMenuItemDTO)264, (eMenuItemDTO)265, (eMenuItemDTO)266, (eMenuItemDTO)267, (eMenuItemDTO)268, (eMenuItemDTO)269, (eMenuItemDTO)270, (eMenuItemDTO)271, (eMenuItemDTO)272, (eMenuItemDTO)273, (eMenuItemDTO)274 }, j => new Pair<object, string>(j, j.ToString()))), (eMenuItemDTO)0));
            // One entry, 1, with a trailing 0, so the array has a single pair.
            EnumHelper.Register(
                typeof(eMobileDeviceEventDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(1) { (eMobileDeviceEventDTO)1 }, j => new Pair<object, string>(j, j.ToString()))), (eMobileDeviceEventDTO)0));
            // Two values, 1 and 2, with a trailing 0.
            EnumHelper.Register(
                typeof(eMobileOperatingSystemDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(2) { (eMobileOperatingSystemDTO)1, (eMobileOperatingSystemDTO)2 }, j => new Pair<object, string>(j, j.ToString()))), (eMobileOperatingSystemDTO)0));
            // Thirty-five values, 1 to 35, with a trailing 0. The ePlantSettingId call lists
            // exactly the same numbers.
            EnumHelper.Register(
                typeof(ePlantSettingIdDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(35) { (ePlantSettingIdDTO)1, (ePlantSettingIdDTO)2, (ePlantSettingIdDTO)3, (ePlantSettingIdDTO)4, (ePlantSettingIdDTO)5, (ePlantSettingIdDTO)6, (ePlantSettingIdDTO)7, (ePlantSettingIdDTO)8, (ePlantSettingIdDTO)9, (ePlantSettingIdDTO)10, (ePlantSettingIdDTO)11, (ePlantSettingIdDTO)12, (ePlantSettingIdDTO)13, (ePlantSettingIdDTO)14, (ePlantSettingIdDTO)15, (ePlantSettingIdDTO)16, (ePlantSettingIdDTO)17, (ePlantSettingIdDTO)18, (ePlantSettingIdDTO)19, (ePlantSettingIdDTO)20, (ePlantSettingIdDTO)21, (ePlantSettingIdDTO)22, (ePlantSettingIdDTO)23, (ePlantSettingIdDTO)24, (ePlantSettingIdDTO)25, (ePlantSettingIdDTO)26, (ePlantSettingIdDTO)27, (ePlantSettingIdDTO)28, (ePlantSettingIdDTO)29, (ePlantSettingIdDTO)30, (ePlantSettingIdDTO)31, (ePlantSettingIdDTO)32, (ePlantSettingIdDTO)33, (ePlantSettingIdDTO)34, (ePlantSettingIdDTO)35 }, j => new Pair<object, string>(j, j.ToString()))), (ePlantSettingIdDTO)0));
            // Sixteen values, 1 to 16, with a trailing 0. This matches the eProgId call.
            EnumHelper.Register(
                typeof(eProgIdDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(16) { (eProgIdDTO)1, (eProgIdDTO)2, (eProgIdDTO)3, (eProgIdDTO)4, (eProgIdDTO)5, (eProgIdDTO)6, (eProgIdDTO)7, (eProgIdDTO)8, (eProgIdDTO)9, (eProgIdDTO)10, (eProgIdDTO)11, (eProgIdDTO)12, (eProgIdDTO)13, (eProgIdDTO)14, (eProgIdDTO)15, (eProgIdDTO)16 }, j => new Pair<object, string>(j, j.ToString()))), (eProgIdDTO)0));
            // Twelve entries: 1 to 10, then 18 and 19, skipping 11 to 17. The eSequenceKind call
            // has 12 entries as 1 to 12, so the two sets differ at 11, 12, 18 and 19 despite equal
            // counts.
            EnumHelper.Register(
                typeof(eSequenceKindDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(12) { (eSequenceKindDTO)1, (eSequenceKindDTO)2, (eSequenceKindDTO)3, (eSequenceKindDTO)4, (eSequenceKindDTO)5, (eSequenceKindDTO)6, (eSequenceKindDTO)7, (eSequenceKindDTO)8, (eSequenceKindDTO)9, (eSequenceKindDTO)10, (eSequenceKindDTO)18, (eSequenceKindDTO)19 }, j => new Pair<object, string>(j, j.ToString()))), (eSequenceKindDTO)0));
            // Four values, 1 to 4, with a trailing 0. This matches the eSequencePeriod call.
            EnumHelper.Register(
                typeof(eSequencePeriodDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(4) { (eSequencePeriodDTO)1, (eSequencePeriodDTO)2, (eSequencePeriodDTO)3, (eSequencePeriodDTO)4 }, j => new Pair<object, string>(j, j.ToString()))), (eSequencePeriodDTO)0));
            // Four values, 1 to 4, with a trailing 0. This matches the eSlpHpState call.
            EnumHelper.Register(
                typeof(eSlpHpStateDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(4) { (eSlpHpStateDTO)1, (eSlpHpStateDTO)2, (eSlpHpStateDTO)3, (eSlpHpStateDTO)4 }, j => new Pair<object, string>(j, j.ToString()))), (eSlpHpStateDTO)0));
            // Five values, 0 to 4, with a trailing -1. This matches the eSlpOperativeMode call.
            EnumHelper.Register(
                typeof(eSlpOperativeModeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(5) { (eSlpOperativeModeDTO)0, (eSlpOperativeModeDTO)1, (eSlpOperativeModeDTO)2, (eSlpOperativeModeDTO)3, (eSlpOperativeModeDTO)4 }, j => new Pair<object, string>(j, j.ToString()))), (eSlpOperativeModeDTO)(-1)));
            // Two values, 1 and 2, with a trailing 0. This matches the eSlpPlantMode call.
            EnumHelper.Register(
                typeof(eSlpPlantModeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(2) { (eSlpPlantModeDTO)1, (eSlpPlantModeDTO)2 }, j => new Pair<object, string>(j, j.ToString()))), (eSlpPlantModeDTO)0));
            // Two blocks, 0 to 8 and 128 to 136, give 9 + 9 = 18 entries, matching capacity 18.
            // The trailing 137 is one past the top of the second block, not one past 8, and 9 to
            // 127 are not listed.
            EnumHelper.Register(
                typeof(eWeatherDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(18) { (eWeatherDTO)0, (eWeatherDTO)1, (eWeatherDTO)2, (eWeatherDTO)3, (eWeatherDTO)4, (eWeatherDTO)5, (eWeatherDTO)6, (eWeatherDTO)7, (eWeatherDTO)8, (eWeatherDTO)128, (eWeatherDTO)129, (eWeatherDTO)130, (eWeatherDTO)131, (eWeatherDTO)132, (eWeatherDTO)133, (eWeatherDTO)134, (eWeatherDTO)135, (eWeatherDTO)136 }, j => new Pair<object, string>(j, j.ToString()))), (eWeatherDTO)137));
            // Three values, 0 to 2, with a trailing 3.
            EnumHelper.Register(
                typeof(eWeatherProviderDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(3) { (eWeatherProviderDTO)0, (eWeatherProviderDTO)1, (eWeatherProviderDTO)2 }, j => new Pair<object, string>(j, j.ToString()))), (eWeatherProviderDTO)3));
            // Eleven values, 0 to 10, with a trailing -1. This matches the eWheMarket call.
            EnumHelper.Register(
                typeof(eWheMarketDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(11) { (eWheMarketDTO)0, (eWheMarketDTO)1, (eWheMarketDTO)2, (eWheMarketDTO)3, (eWheMarketDTO)4, (eWheMarketDTO)5, (eWheMarketDTO)6, (eWheMarketDTO)7, (eWheMarketDTO)8, (eWheMarketDTO)9, (eWheMarketDTO)10 }, j => new Pair<object, string>(j, j.ToString()))), (eWheMarketDTO)(-1)));
            // Six values, 1 to 6, with a trailing 0. This matches the eWheType call.
            EnumHelper.Register(
                typeof(eWheTypeDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(6) { (eWheTypeDTO)1, (eWheTypeDTO)2, (eWheTypeDTO)3, (eWheTypeDTO)4, (eWheTypeDTO)5, (eWheTypeDTO)6 }, j => new Pair<object, string>(j, j.ToString()))), (eWheTypeDTO)0));
            // Thirty values, 1 to 30, with no gaps and a trailing 0.
            EnumHelper.Register(
                typeof(eRemoteDataItemDTO),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(30) { (eRemoteDataItemDTO)1, (eRemoteDataItemDTO)2, (eRemoteDataItemDTO)3, (eRemoteDataItemDTO)4, (eRemoteDataItemDTO)5, (eRemoteDataItemDTO)6, (eRemoteDataItemDTO)7, (eRemoteDataItemDTO)8, (eRemoteDataItemDTO)9, (eRemoteDataItemDTO)10, (eRemoteDataItemDTO)11, (eRemoteDataItemDTO)12, (eRemoteDataItemDTO)13, (eRemoteDataItemDTO)14, (eRemoteDataItemDTO)15, (eRemoteDataItemDTO)16, (eRemoteDataItemDTO)17, (eRemoteDataItemDTO)18, (eRemoteDataItemDTO)19, (eRemoteDataItemDTO)20, (eRemoteDataItemDTO)21, (eRemoteDataItemDTO)22, (eRemoteDataItemDTO)23, (eRemoteDataItemDTO)24, (eRemoteDataItemDTO)25, (eRemoteDataItemDTO)26, (eRemoteDataItemDTO)27, (eRemoteDataItemDTO)28, (eRemoteDataItemDTO)29, (eRemoteDataItemDTO)30 }, j => new Pair<object, string>(j, j.ToString()))), (eRemoteDataItemDTO)0));
            // Four values, 1 to 4, with a trailing 0.
            EnumHelper.Register(
                typeof(eScenarioId),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(4) { (eScenarioId)1, (eScenarioId)2, (eScenarioId)3, (eScenarioId)4 }, j => new Pair<object, string>(j, j.ToString()))), (eScenarioId)0));
            // Two values, 1 and 2, with a trailing 0.
            EnumHelper.Register(
                typeof(eSlpScenarioId),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(2) { (eSlpScenarioId)1, (eSlpScenarioId)2 }, j => new Pair<object, string>(j, j.ToString()))), (eSlpScenarioId)0));
            // Two values, 1 and 2, with a trailing 0.
            EnumHelper.Register(
                typeof(eTimeProgMode),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(2) { (eTimeProgMode)1, (eTimeProgMode)2 }, j => new Pair<object, string>(j, j.ToString()))), (eTimeProgMode)0));
            // WiFiCountry is a using alias for the WiFi-configuration eCountry. Both imported
            // namespaces declare an eCountry, so a bare eCountry would be ambiguous and fail to
            // compile. The table has 44 values, 1 to 44, with a trailing 0.
            EnumHelper.Register(
                typeof(WiFiCountry),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(44) { (WiFiCountry)1, (WiFiCountry)2, (WiFiCountry)3, (WiFiCountry)4, (WiFiCountry)5, (WiFiCountry)6, (WiFiCountry)7, (WiFiCountry)8, (WiFiCountry)9, (WiFiCountry)10, (WiFiCountry)11, (WiFiCountry)12, (WiFiCountry)13, (WiFiCountry)14, (WiFiCountry)15, (WiFiCountry)16, (WiFiCountry)17, (WiFiCountry)18, (WiFiCountry)19, (WiFiCountry)20, (WiFiCountry)21, (WiFiCountry)22, (WiFiCountry)23, (WiFiCountry)24, (WiFiCountry)25, (WiFiCountry)26, (WiFiCountry)27, (WiFiCountry)28, (WiFiCountry)29, (WiFiCountry)30, (WiFiCountry)31, (WiFiCountry)32, (WiFiCountry)33, (WiFiCountry)34, (WiFiCountry)35, (WiFiCountry)36, (WiFiCountry)37, (WiFiCountry)38, (WiFiCountry)39, (WiFiCountry)40, (WiFiCountry)41, (WiFiCountry)42, (WiFiCountry)43, (WiFiCountry)44 }, j => new Pair<object, string>(j, j.ToString()))), (WiFiCountry)0));
            // Two values, 0 and 1, with a trailing 2.
            EnumHelper.Register(
                typeof(eWepAuth),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(2) { (eWepAuth)0, (eWepAuth)1 }, j => new Pair<object, string>(j, j.ToString()))), (eWepAuth)2));
            // Five values: 0, 1 and 2, then 100 and 101. The trailing 102 is one above the highest
            // listed value. 3 to 99 are simply not listed, so they get no pairs.
            EnumHelper.Register(
                typeof(eWiFiAuth),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(5) { (eWiFiAuth)0, (eWiFiAuth)1, (eWiFiAuth)2, (eWiFiAuth)100, (eWiFiAuth)101 }, j => new Pair<object, string>(j, j.ToString()))), (eWiFiAuth)102));
            // Six values, 0 to 5, with a trailing 6.
            EnumHelper.Register(
                typeof(eWiFiAuth4HiddenNetworks),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(6) { (eWiFiAuth4HiddenNetworks)0, (eWiFiAuth4HiddenNetworks)1, (eWiFiAuth4HiddenNetworks)2, (eWiFiAuth4HiddenNetworks)3, (eWiFiAuth4HiddenNetworks)4, (eWiFiAuth4HiddenNetworks)5 }, j => new Pair<object, string>(j, j.ToString()))), (eWiFiAuth4HiddenNetworks)6));
            // Two values, 0 and 1, with a trailing 2.
            EnumHelper.Register(
                typeof(eWiFiDhcp),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(2) { (eWiFiDhcp)0, (eWiFiDhcp)1 }, j => new Pair<object, string>(j, j.ToString()))), (eWiFiDhcp)2));
            // The only call that passes true as the first TypeInfo argument. It lists 0 and then
            // single bits 1, 2, 4 and so on up to 32768 (2^0 to 2^15), which is 17 entries.
            // Combinations such as 3 are not listed. The trailing -1 has every bit set in two's
            // complement. A next bit, 65536, would be appended and the capacity raised to 18.
            EnumHelper.Register(
                typeof(eAppOptions),
                new EnumHelper.TypeInfo(true, Enumerable.ToArray(Enumerable.Select(new List<object>(17) { (eAppOptions)0, (eAppOptions)1, (eAppOptions)2, (eAppOptions)4, (eAppOptions)8, (eAppOptions)16, (eAppOptions)32, (eAppOptions)64, (eAppOptions)128, (eAppOptions)256, (eAppOptions)512, (eAppOptions)1024, (eAppOptions)2048, (eAppOptions)4096, (eAppOptions)8192, (eAppOptions)16384, (eAppOptions)32768 }, j => new Pair<object, string>(j, j.ToString()))), (eAppOptions)(-1)));
            // Ten values, 0 to 9, with a trailing -1.
            EnumHelper.Register(
                typeof(eLoginWorkflowResult),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(10) { (eLoginWorkflowResult)0, (eLoginWorkflowResult)1, (eLoginWorkflowResult)2, (eLoginWorkflowResult)3, (eLoginWorkflowResult)4, (eLoginWorkflowResult)5, (eLoginWorkflowResult)6, (eLoginWorkflowResult)7, (eLoginWorkflowResult)8, (eLoginWorkflowResult)9 }, j => new Pair<object, string>(j, j.ToString()))), (eLoginWorkflowResult)(-1)));
            // Fifty-two values, 1 to 52, with no gaps and a trailing 0.
            EnumHelper.Register(
                typeof(eOperationId),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(52) { (eOperationId)1, (eOperationId)2, (eOperationId)3, (eOperationId)4, (eOperationId)5, (eOperationId)6, (eOperationId)7, (eOperationId)8, (eOperationId)9, (eOperationId)10, (eOperationId)11, (eOperationId)12, (eOperationId)13, (eOperationId)14, (eOperationId)15, (eOperationId)16, (eOperationId)17, (eOperationId)18, (eOperationId)19, (eOperationId)20, (eOperationId)21, (eOperationId)22, (eOperationId)23, (eOperationId)24, (eOperationId)25, (eOperationId)26, (eOperationId)27, (eOperationId)28, (eOperationId)29, (eOperationId)30, (eOperationId)31, (eOperationId)32, (eOperationId)33, (eOperationId)34, (eOperationId)35, (eOperationId)36, (eOperationId)37, (eOperationId)38, (eOperationId)39, (eOperationId)40, (eOperationId)41, (eOperationId)42, (eOperationId)43, (eOperationId)44, (eOperationId)45, (eOperationId)46, (eOperationId)47, (eOperationId)48, (eOperationId)49, (eOperationId)50, (eOperationId)51, (eOperationId)52 }, j => new Pair<object, string>(j, j.ToString()))), (eOperationId)0));
            // Two values, 1 and 2, with a trailing 0.
            EnumHelper.Register(
                typeof(eBrand),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(2) { (eBrand)1, (eBrand)2 }, j => new Pair<object, string>(j, j.ToString()))), (eBrand)0));
            // EntityCountry is the alias for the entities' eCountry. It has the same 1 to 44 list
            // and trailing 0 as the WiFiCountry call, but it is registered under its own Type, so
            // each eCountry gets a separate table.
            EnumHelper.Register(
                typeof(EntityCountry),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(44) { (EntityCountry)1, (EntityCountry)2, (EntityCountry)3, (EntityCountry)4, (EntityCountry)5, (EntityCountry)6, (EntityCountry)7, (EntityCountry)8, (EntityCountry)9, (EntityCountry)10, (EntityCountry)11, (EntityCountry)12, (EntityCountry)13, (EntityCountry)14, (EntityCountry)15, (EntityCountry)16, (EntityCountry)17, (EntityCountry)18, (EntityCountry)19, (EntityCountry)20, (EntityCountry)21, (EntityCountry)22, (EntityCountry)23, (EntityCountry)24, (EntityCountry)25, (EntityCountry)26, (EntityCountry)27, (EntityCountry)28, (EntityCountry)29, (EntityCountry)30, (EntityCountry)31, (EntityCountry)32, (EntityCountry)33, (EntityCountry)34, (EntityCountry)35, (EntityCountry)36, (EntityCountry)37, (EntityCountry)38, (EntityCountry)39, (EntityCountry)40, (EntityCountry)41, (EntityCountry)42, (EntityCountry)43, (EntityCountry)44 }, j => new Pair<object, string>(j, j.ToString()))), (EntityCountry)0));
            // Twenty values, 1 to 20, with a trailing 0. This is identical to the eCurrencyDTO
            // call.
            EnumHelper.Register(
                typeof(eCurrency),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(20) { (eCurrency)1, (eCurrency)2, (eCurrency)3, (eCurrency)4, (eCurrency)5, (eCurrency)6, (eCurrency)7, (eCurrency)8, (eCurrency)9, (eCurrency)10, (eCurrency)11, (eCurrency)12, (eCurrency)13, (eCurrency)14, (eCurrency)15, (eCurrency)16, (eCurrency)17, (eCurrency)18, (eCurrency)19, (eCurrency)20 }, j => new Pair<object, string>(j, j.ToString()))), (eCurrency)0));
            // One entry, 0, with a trailing 1. This is identical to the eFuncStepTypeDTO call.
            EnumHelper.Register(
                typeof(eFuncStepType),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(1) { (eFuncStepType)0 }, j => new Pair<object, string>(j, j.ToString()))), (eFuncStepType)1));
            // Three values, 0 to 2, with a trailing 3.
            EnumHelper.Register(
                typeof(eGwCommunicationState),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(3) { (eGwCommunicationState)0, (eGwCommunicationState)1, (eGwCommunicationState)2 }, j => new Pair<object, string>(j, j.ToString()))), (eGwCommunicationState)3));
            // Five values, 1 to 5, with a trailing 0.
            EnumHelper.Register(
                typeof(eMedPlantMode),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(5) { (eMedPlantMode)1, (eMedPlantMode)2, (eMedPlantMode)3, (eMedPlantMode)4, (eMedPlantMode)5 }, j => new Pair<object, string>(j, j.ToString()))), (eMedPlantMode)0));
            // Thirty-five values, 1 to 35, with a trailing 0. This is identical to the
            // ePlantSettingIdDTO call.
            EnumHelper.Register(
                typeof(ePlantSettingId),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(35) { (ePlantSettingId)1, (ePlantSettingId)2, (ePlantSettingId)3, (ePlantSettingId)4, (ePlantSettingId)5, (ePlantSettingId)6, (ePlantSettingId)7, (ePlantSettingId)8, (ePlantSettingId)9, (ePlantSettingId)10, (ePlantSettingId)11, (ePlantSettingId)12, (ePlantSettingId)13, (ePlantSettingId)14, (ePlantSettingId)15, (ePlantSettingId)16, (ePlantSettingId)17, (ePlantSettingId)18, (ePlantSettingId)19, (ePlantSettingId)20, (ePlantSettingId)21, (ePlantSettingId)22, (ePlantSettingId)23, (ePlantSettingId)24, (ePlantSettingId)25, (ePlantSettingId)26, (ePlantSettingId)27, (ePlantSettingId)28, (ePlantSettingId)29, (ePlantSettingId)30, (ePlantSettingId)31, (ePlantSettingId)32, (ePlantSettingId)33, (ePlantSettingId)34, (ePlantSettingId)35 }, j => new Pair<object, string>(j, j.ToString()))), (ePlantSettingId)0));
            // Sixteen values, 1 to 16, with a trailing 0. This is identical to the eProgIdDTO
            // call.
            EnumHelper.Register(
                typeof(eProgId),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(16) { (eProgId)1, (eProgId)2, (eProgId)3, (eProgId)4, (eProgId)5, (eProgId)6, (eProgId)7, (eProgId)8, (eProgId)9, (eProgId)10, (eProgId)11, (eProgId)12, (eProgId)13, (eProgId)14, (eProgId)15, (eProgId)16 }, j => new Pair<object, string>(j, j.ToString()))), (eProgId)0));
            // Eight values, 1 to 8, with a trailing 0.
            EnumHelper.Register(
                typeof(eSePlantMode),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(8) { (eSePlantMode)1, (eSePlantMode)2, (eSePlantMode)3, (eSePlantMode)4, (eSePlantMode)5, (eSePlantMode)6, (eSePlantMode)7, (eSePlantMode)8 }, j => new Pair<object, string>(j, j.ToString()))), (eSePlantMode)0));
            // Twelve values, 1 to 12, with no gaps. This differs from the eSequenceKindDTO call,
            // which uses 1 to 10 plus 18 and 19.
            EnumHelper.Register(
                typeof(eSequenceKind),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(12) { (eSequenceKind)1, (eSequenceKind)2, (eSequenceKind)3, (eSequenceKind)4, (eSequenceKind)5, (eSequenceKind)6, (eSequenceKind)7, (eSequenceKind)8, (eSequenceKind)9, (eSequenceKind)10, (eSequenceKind)11, (eSequenceKind)12 }, j => new Pair<object, string>(j, j.ToString()))), (eSequenceKind)0));
            // Four values, 1 to 4, with a trailing 0. This is identical to the eSequencePeriodDTO
            // call.
            EnumHelper.Register(
                typeof(eSequencePeriod),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(4) { (eSequencePeriod)1, (eSequencePeriod)2, (eSequencePeriod)3, (eSequencePeriod)4 }, j => new Pair<object, string>(j, j.ToString()))), (eSequencePeriod)0));
            // Four values, 1 to 4, with a trailing 0. This is identical to the eSlpHpStateDTO
            // call.
            EnumHelper.Register(
                typeof(eSlpHpState),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(4) { (eSlpHpState)1, (eSlpHpState)2, (eSlpHpState)3, (eSlpHpState)4 }, j => new Pair<object, string>(j, j.ToString()))), (eSlpHpState)0));
            // Five values, 0 to 4, with a trailing -1. This is identical to the
            // eSlpOperativeModeDTO call.
            EnumHelper.Register(
                typeof(eSlpOperativeMode),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(5) { (eSlpOperativeMode)0, (eSlpOperativeMode)1, (eSlpOperativeMode)2, (eSlpOperativeMode)3, (eSlpOperativeMode)4 }, j => new Pair<object, string>(j, j.ToString()))), (eSlpOperativeMode)(-1)));
            // Two values, 1 and 2, with a trailing 0. This is identical to the eSlpPlantModeDTO
            // call.
            EnumHelper.Register(
                typeof(eSlpPlantMode),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(2) { (eSlpPlantMode)1, (eSlpPlantMode)2 }, j => new Pair<object, string>(j, j.ToString()))), (eSlpPlantMode)0));
            // A sparse list: 1, 2, 5 and 8, so 3, 4, 6 and 7 get no pairs. The capacity is 4 and
            // the trailing value is 0.
            EnumHelper.Register(
                typeof(eVelisPlantMode),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(4) { (eVelisPlantMode)1, (eVelisPlantMode)2, (eVelisPlantMode)5, (eVelisPlantMode)8 }, j => new Pair<object, string>(j, j.ToString()))), (eVelisPlantMode)0));
            // Four values, 0 to 3, with a trailing -1.
            EnumHelper.Register(
                typeof(eVelisPlantState),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(4) { (eVelisPlantState)0, (eVelisPlantState)1, (eVelisPlantState)2, (eVelisPlantState)3 }, j => new Pair<object, string>(j, j.ToString()))), (eVelisPlantState)(-1)));
            // Eleven values, 0 to 10, with a trailing -1. This is identical to the eWheMarketDTO
            // call.
            EnumHelper.Register(
                typeof(eWheMarket),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(11) { (eWheMarket)0, (eWheMarket)1, (eWheMarket)2, (eWheMarket)3, (eWheMarket)4, (eWheMarket)5, (eWheMarket)6, (eWheMarket)7, (eWheMarket)8, (eWheMarket)9, (eWheMarket)10 }, j => new Pair<object, string>(j, j.ToString()))), (eWheMarket)(-1)));
            // Six values, 1 to 6, with a trailing 0. This is identical to the eWheTypeDTO call.
            EnumHelper.Register(
                typeof(eWheType),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(6) { (eWheType)1, (eWheType)2, (eWheType)3, (eWheType)4, (eWheType)5, (eWheType)6 }, j => new Pair<object, string>(j, j.ToString()))), (eWheType)0));
            // Nine values, 0 to 8, with a trailing -1.
            EnumHelper.Register(
                typeof(eHomeCmdId),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(9) { (eHomeCmdId)0, (eHomeCmdId)1, (eHomeCmdId)2, (eHomeCmdId)3, (eHomeCmdId)4, (eHomeCmdId)5, (eHomeCmdId)6, (eHomeCmdId)7, (eHomeCmdId)8 }, j => new Pair<object, string>(j, j.ToString()))), (eHomeCmdId)(-1)));
            // Four values, 0 to 3, with a trailing -1.
            EnumHelper.Register(
                typeof(eChartCmdId),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(4) { (eChartCmdId)0, (eChartCmdId)1, (eChartCmdId)2, (eChartCmdId)3 }, j => new Pair<object, string>(j, j.ToString()))), (eChartCmdId)(-1)));
            // The same 0 to 3 list as the previous call, but the trailing value is 4 instead of
            // -1.
            EnumHelper.Register(
                typeof(eSiteCmdId),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(4) { (eSiteCmdId)0, (eSiteCmdId)1, (eSiteCmdId)2, (eSiteCmdId)3 }, j => new Pair<object, string>(j, j.ToString()))), (eSiteCmdId)4));
            // The last registration: six values, 0 to 5, with a trailing 6. Load returns after
            // this call with nothing further to do.
            EnumHelper.Register(
                typeof(eSiteViewModelValidationResult),
                new EnumHelper.TypeInfo(false, Enumerable.ToArray(Enumerable.Select(new List<object>(6) { (eSiteViewModelValidationResult)0, (eSiteViewModelValidationResult)1, (eSiteViewModelValidationResult)2, (eSiteViewModelValidationResult)3, (eSiteViewModelValidationResult)4, (eSiteViewModelValidationResult)5 }, j => new Pair<object, string>(j, j.ToString()))), (eSiteViewModelValidationResult)6));
        }
    }
}
