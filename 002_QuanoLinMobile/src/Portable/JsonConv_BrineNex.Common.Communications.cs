/*
 * Converts the communication models to and from JSON by hand, with one static Parse_ method and
 * one Serialize_ method per model type and no reflection. RegisterAll puts every pair into
 * JsonParserRegistry and JsonSerializerRegistry, keyed by the model type. Each Parse_ method walks
 * one object's tokens on a JsonTextReader and fills a new instance by JSON key, handing nested
 * objects and arrays to the IJsonParser. Each Serialize_ method writes the same keys and calls the
 * nested Serialize_ methods directly. The keys, often short ones such as "gw" or "avShw", are the
 * wire format, so a key changed on one side must change on the other.
 */
namespace QuanoLin.Mobile {
    using System;
    using Newtonsoft.Json;
    using JsonGen;
    using BrineNex.Common.Communications.Models;
    using BrineNex.Common.Communications.Models.Velis;
    using BrineNex.Common.Communications.Models.Velis.TimeProg;
    using BrineNex.Common.Communications.Models.Remote.TimeProg;

    public static partial class JsonConvImpl {

        /// <summary>
        /// Registers 27 parse/serialize pairs, each under its full model type. The full names are
        /// required because Remote.TimeProg and Velis.TimeProg each declare a PackedDailyPlanDTO
        /// and a PackedWeeklyPlanDTO, and both namespaces are imported above, so a short name would
        /// not compile. A model that has methods in this class but no line here is not registered.
        /// </summary>
        public static void RegisterAll() {

            // Each pair gives the registries a reader of shape (JsonTextReader, IJsonParser) to T
            // and a writer of shape (T, JsonTextWriter); the static method groups convert to these
            // by signature, so a Parse_ or Serialize_ signature change breaks the matching line.
            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.AccountDTO>(Parse_BrineNex_Common_Communications_Models_AccountDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.AccountDTO>(Serialize_BrineNex_Common_Communications_Models_AccountDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.BusErrorDTO>(Parse_BrineNex_Common_Communications_Models_BusErrorDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.BusErrorDTO>(Serialize_BrineNex_Common_Communications_Models_BusErrorDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.ConsumptionsSettingsDTO>(Parse_BrineNex_Common_Communications_Models_ConsumptionsSettingsDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.ConsumptionsSettingsDTO>(Serialize_BrineNex_Common_Communications_Models_ConsumptionsSettingsDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.GeofenceConfigDTO>(Parse_BrineNex_Common_Communications_Models_GeofenceConfigDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.GeofenceConfigDTO>(Serialize_BrineNex_Common_Communications_Models_GeofenceConfigDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.GmapsCountryBoundsDTO>(Parse_BrineNex_Common_Communications_Models_GmapsCountryBoundsDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.GmapsCountryBoundsDTO>(Serialize_BrineNex_Common_Communications_Models_GmapsCountryBoundsDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.LocationDTO>(Parse_BrineNex_Common_Communications_Models_LocationDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.LocationDTO>(Serialize_BrineNex_Common_Communications_Models_LocationDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.LoginRequestDTO>(Parse_BrineNex_Common_Communications_Models_LoginRequestDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.LoginRequestDTO>(Serialize_BrineNex_Common_Communications_Models_LoginRequestDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.LoginResultDTO_V2>(Parse_BrineNex_Common_Communications_Models_LoginResultDTO_V2);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.LoginResultDTO_V2>(Serialize_BrineNex_Common_Communications_Models_LoginResultDTO_V2);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.MobileDeviceEventDTO>(Parse_BrineNex_Common_Communications_Models_MobileDeviceEventDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.MobileDeviceEventDTO>(Serialize_BrineNex_Common_Communications_Models_MobileDeviceEventDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.MobileDeviceInfoDTO>(Parse_BrineNex_Common_Communications_Models_MobileDeviceInfoDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.MobileDeviceInfoDTO>(Serialize_BrineNex_Common_Communications_Models_MobileDeviceInfoDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.NewMobileAppUserSessionDTO>(Parse_BrineNex_Common_Communications_Models_NewMobileAppUserSessionDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.NewMobileAppUserSessionDTO>(Serialize_BrineNex_Common_Communications_Models_NewMobileAppUserSessionDTO);

            // The Remote.TimeProg types form a chain: a weekly plan holds daily plans, a daily
            // plan holds day slices, and the weekly plan also holds one PilotExtrasDTO.
            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDailyPlanDTO>(Parse_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedDailyPlanDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDailyPlanDTO>(Serialize_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedDailyPlanDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDaySliceDTO>(Parse_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedDaySliceDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDaySliceDTO>(Serialize_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedDaySliceDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO>(Parse_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedWeeklyPlanDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO>(Serialize_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedWeeklyPlanDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Remote.TimeProg.PilotExtrasDTO>(Parse_BrineNex_Common_Communications_Models_Remote_TimeProg_PilotExtrasDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Remote.TimeProg.PilotExtrasDTO>(Serialize_BrineNex_Common_Communications_Models_Remote_TimeProg_PilotExtrasDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Velis.FuncStepItemDTO>(Parse_BrineNex_Common_Communications_Models_Velis_FuncStepItemDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Velis.FuncStepItemDTO>(Serialize_BrineNex_Common_Communications_Models_Velis_FuncStepItemDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Velis.MedPlantDataDTO>(Parse_BrineNex_Common_Communications_Models_Velis_MedPlantDataDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Velis.MedPlantDataDTO>(Serialize_BrineNex_Common_Communications_Models_Velis_MedPlantDataDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Velis.PlantDataDTO>(Parse_BrineNex_Common_Communications_Models_Velis_PlantDataDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Velis.PlantDataDTO>(Serialize_BrineNex_Common_Communications_Models_Velis_PlantDataDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Velis.SePlantDataDTO>(Parse_BrineNex_Common_Communications_Models_Velis_SePlantDataDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Velis.SePlantDataDTO>(Serialize_BrineNex_Common_Communications_Models_Velis_SePlantDataDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Velis.SlpPlantDataDTO>(Parse_BrineNex_Common_Communications_Models_Velis_SlpPlantDataDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Velis.SlpPlantDataDTO>(Serialize_BrineNex_Common_Communications_Models_Velis_SlpPlantDataDTO);

            // The Velis.TimeProg chain is weekly plan, then daily plans, then scheduled showers.
            // It reuses the simple type names and the "days" and "plans" keys of the Remote chain,
            // but carries "shws" where the Remote daily plan carries "slices".
            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Velis.TimeProg.PackedDailyPlanDTO>(Parse_BrineNex_Common_Communications_Models_Velis_TimeProg_PackedDailyPlanDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Velis.TimeProg.PackedDailyPlanDTO>(Serialize_BrineNex_Common_Communications_Models_Velis_TimeProg_PackedDailyPlanDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Velis.TimeProg.PackedWeeklyPlanDTO>(Parse_BrineNex_Common_Communications_Models_Velis_TimeProg_PackedWeeklyPlanDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Velis.TimeProg.PackedWeeklyPlanDTO>(Serialize_BrineNex_Common_Communications_Models_Velis_TimeProg_PackedWeeklyPlanDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Velis.TimeProg.ScheduledShowersDTO>(Parse_BrineNex_Common_Communications_Models_Velis_TimeProg_ScheduledShowersDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Velis.TimeProg.ScheduledShowersDTO>(Serialize_BrineNex_Common_Communications_Models_Velis_TimeProg_ScheduledShowersDTO);

            JsonParserRegistry.Register<BrineNex.Common.Communications.Models.Velis.VelisPlantDTO>(Parse_BrineNex_Common_Communications_Models_Velis_VelisPlantDTO);
            JsonSerializerRegistry.Register<BrineNex.Common.Communications.Models.Velis.VelisPlantDTO>(Serialize_BrineNex_Common_Communications_Models_Velis_VelisPlantDTO);

            // These three types have their Parse_ and Serialize_ methods with the Cryptography and
            // DroidViewStates converters of this same partial class, so a single RegisterAll call
            // covers them too.
            JsonParserRegistry.Register<QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount>(Parse_QuanoLin_Mobile_Entities_Cryptography_SecureStoreAccount);
            JsonSerializerRegistry.Register<QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount>(Serialize_QuanoLin_Mobile_Entities_Cryptography_SecureStoreAccount);

            JsonParserRegistry.Register<QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount.Props>(Parse_QuanoLin_Mobile_Entities_Cryptography_SecureStoreAccount_Props);
            JsonSerializerRegistry.Register<QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount.Props>(Serialize_QuanoLin_Mobile_Entities_Cryptography_SecureStoreAccount_Props);

            JsonParserRegistry.Register<QuanoLin.Mobile.Presentation.DroidViewStates.MainActivityState>(Parse_QuanoLin_Mobile_Presentation_DroidViewStates_MainActivityState);
            JsonSerializerRegistry.Register<QuanoLin.Mobile.Presentation.DroidViewStates.MainActivityState>(Serialize_QuanoLin_Mobile_Presentation_DroidViewStates_MainActivityState);

        }

        #region BrineNex.Common.Communications.Models.AccountDTO

        /// <summary>
        /// Reads one AccountDTO. The loop's first Read moves off the token the reader starts on, so
        /// the reader must be on the object's StartObject when this is called, which is where the
        /// nested callers leave it. Nested values are consumed inside their own case, so the first
        /// EndObject the loop sees belongs to this object. If the input runs out first, Read
        /// returns false and the partly filled item is returned without an error.
        /// </summary>
        public static BrineNex.Common.Communications.Models.AccountDTO Parse_BrineNex_Common_Communications_Models_AccountDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.AccountDTO item = new BrineNex.Common.Communications.Models.AccountDTO();
            // Each pass handles one token at this object's level. Values never reach this test on
            // their own, because every case reads its value and default skips it.
            while (reader.Read()) {
                var tt = reader.TokenType;
                // The loop stops with the reader on this object's EndObject, so a caller's own
                // loop resumes at the next property.
                if (tt == JsonToken.EndObject) break;
                // A PropertyName token always carries its name as a string, so the is-string test
                // only protects the ToString call below.
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    // The C# string switch compares ordinally and case-sensitively, so a key
                    // "firstName" would miss the "FirstName" case and be skipped.
                    switch (pname) {
                        case "FirstName":
                            // Read moves from the name to the value. A JSON null fails the check
                            // below, so the property keeps the value the constructor gave it
                            // instead of being set to null.
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.FirstName = parser.ParsePrimitive<string>(reader);
                            break;
                        case "LastName":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.LastName = parser.ParsePrimitive<string>(reader);
                            break;
                        case "OldPassword":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.OldPassword = parser.ParsePrimitive<string>(reader);
                            break;
                        case "NewPassword":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.NewPassword = parser.ParsePrimitive<string>(reader);
                            break;
                        case "ConfirmPassword":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.ConfirmPassword = parser.ParsePrimitive<string>(reader);
                            break;
                        case "SecondaryEmail":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.SecondaryEmail = parser.ParsePrimitive<string>(reader);
                            break;
                        case "Phone":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Phone = parser.ParsePrimitive<string>(reader);
                            break;
                        case "MobilePhone":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.MobilePhone = parser.ParsePrimitive<string>(reader);
                            break;
                        case "CountryCode":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.CountryCode = parser.ParsePrimitive<string>(reader);
                            break;
                        case "AcceptTermsAndCondsOfGdpr":
                            reader.Read();
                            tt = reader.TokenType;
                            // A null here leaves AcceptTermsAndCondsOfGdpr at its default, so
                            // after parsing a null and a missing key cannot be told apart.
                            if (tt != JsonToken.Null) item.AcceptTermsAndCondsOfGdpr = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "CountryBounds":
                            reader.Read();
                            tt = reader.TokenType;
                            // After Read the reader is on the nested object's StartObject, the
                            // same position this method needs for its own object, and the
                            // IJsonParser is given the reader there.
                            if (tt != JsonToken.Null) item.CountryBounds = parser.Parse<BrineNex.Common.Communications.Models.GmapsCountryBoundsDTO>(reader);
                            break;
                        default:
                            // Entered with the reader still on an unknown property name, Skip
                            // moves to its value and, for an object or array, past its closing
                            // token. Extra keys from the other side therefore do not throw the
                            // loop off.
                            reader.Skip();
                            break;
                    }
                }
            }
            // Keys that were absent, null or unknown leave the constructor's values in place.
            return item;
        }

        /// <summary>
        /// Writes an AccountDTO as one JSON object. A null account writes nothing at all, not a
        /// JSON null, so any caller that has already written a property name must check for null
        /// first, as the CountryBounds block below does. Otherwise the output would hold a name
        /// with no value.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_AccountDTO(BrineNex.Common.Communications.Models.AccountDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            // Null strings are left out rather than written as null. The parser treats a missing
            // key like a null one, so a round trip brings them back at the constructor default.
            if (obj.FirstName != null) {
                writer.WritePropertyName("FirstName");
                writer.WriteValue(obj.FirstName);
            }
            if (obj.LastName != null) {
                writer.WritePropertyName("LastName");
                writer.WriteValue(obj.LastName);
            }
            // The password fields are written as ordinary string values whenever they are
            // non-null, like every other string here.
            if (obj.OldPassword != null) {
                writer.WritePropertyName("OldPassword");
                writer.WriteValue(obj.OldPassword);
            }
            if (obj.NewPassword != null) {
                writer.WritePropertyName("NewPassword");
                writer.WriteValue(obj.NewPassword);
            }
            if (obj.ConfirmPassword != null) {
                writer.WritePropertyName("ConfirmPassword");
                writer.WriteValue(obj.ConfirmPassword);
            }
            if (obj.SecondaryEmail != null) {
                writer.WritePropertyName("SecondaryEmail");
                writer.WriteValue(obj.SecondaryEmail);
            }
            if (obj.Phone != null) {
                writer.WritePropertyName("Phone");
                writer.WriteValue(obj.Phone);
            }
            if (obj.MobilePhone != null) {
                writer.WritePropertyName("MobilePhone");
                writer.WriteValue(obj.MobilePhone);
            }
            if (obj.CountryCode != null) {
                writer.WritePropertyName("CountryCode");
                writer.WriteValue(obj.CountryCode);
            }
            // No null check here, so every serialized account carries this key.
            writer.WritePropertyName("AcceptTermsAndCondsOfGdpr");
            writer.WriteValue(obj.AcceptTermsAndCondsOfGdpr);
            if (obj.CountryBounds != null) {
                writer.WritePropertyName("CountryBounds");
                // Called directly rather than through JsonSerializerRegistry. It writes the nested
                // braces itself, and the null check above guarantees it has something to write
                // after the name.
                Serialize_BrineNex_Common_Communications_Models_GmapsCountryBoundsDTO(obj.CountryBounds, writer);
            }
            // Closes the object opened above. Every path that passes the null check reaches this
            // line, so the braces always balance.
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.BusErrorDTO

        /// <summary>
        /// Reads one bus error and maps the short wire keys to long property names. For example,
        /// {"gw":"G1","fault":3,"res":true} fills GatewayId, FaultIndex and IsResettable and leaves
        /// the other six properties at their defaults.
        /// </summary>
        public static BrineNex.Common.Communications.Models.BusErrorDTO Parse_BrineNex_Common_Communications_Models_BusErrorDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.BusErrorDTO item = new BrineNex.Common.Communications.Models.BusErrorDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "gw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.GatewayId = parser.ParsePrimitive<string>(reader);
                            break;
                        case "timestamp":
                            reader.Read();
                            tt = reader.TokenType;
                            // When the reader's DateParseHandling is DateTime, the Newtonsoft
                            // default, an ISO date string already arrives as a Date token. Turning
                            // that token into the DateTime is left to ParsePrimitive.
                            if (tt != JsonToken.Null) item.UtcTimestamp = parser.ParsePrimitive<DateTime>(reader);
                            break;
                        case "fault":
                            reader.Read();
                            tt = reader.TokenType;
                            // A JSON null leaves FaultIndex unchanged, while the serializer always
                            // writes it back as a number. So "fault":null on input becomes the
                            // default number on output.
                            if (tt != JsonToken.Null) item.FaultIndex = parser.ParsePrimitive<int>(reader);
                            break;
                        case "mult":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Multiplicity = parser.ParsePrimitive<int>(reader);
                            break;
                        case "code":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.FaultCode = parser.ParsePrimitive<string>(reader);
                            break;
                        case "pri":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Priority = parser.ParsePrimitive<int>(reader);
                            break;
                        case "errDex":
                            reader.Read();
                            tt = reader.TokenType;
                            // The wire key is "errDex" and it fills ErrorDescription. The
                            // serializer uses the same spelling, so the two must stay in step.
                            if (tt != JsonToken.Null) item.ErrorDescription = parser.ParsePrimitive<string>(reader);
                            break;
                        case "res":
                            reader.Read();
                            tt = reader.TokenType;
                            // The two flags under "res" and "blk" follow the same null rule as the
                            // ints: a null keeps the default.
                            if (tt != JsonToken.Null) item.IsResettable = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "blk":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.IsBlocking = parser.ParsePrimitive<bool>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes GatewayId, FaultCode and ErrorDescription only when non-null, and every other
        /// field on each call. The parser matches by key, so the order written here can change
        /// freely.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_BusErrorDTO(BrineNex.Common.Communications.Models.BusErrorDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.GatewayId != null) {
                writer.WritePropertyName("gw");
                writer.WriteValue(obj.GatewayId);
            }
            writer.WritePropertyName("timestamp");
            // WriteValue(DateTime) formats the timestamp according to the writer's
            // DateFormatHandling, which is ISO 8601 by default.
            writer.WriteValue(obj.UtcTimestamp);
            writer.WritePropertyName("fault");
            writer.WriteValue(obj.FaultIndex);
            writer.WritePropertyName("mult");
            writer.WriteValue(obj.Multiplicity);
            if (obj.FaultCode != null) {
                writer.WritePropertyName("code");
                writer.WriteValue(obj.FaultCode);
            }
            writer.WritePropertyName("pri");
            writer.WriteValue(obj.Priority);
            if (obj.ErrorDescription != null) {
                writer.WritePropertyName("errDex");
                writer.WriteValue(obj.ErrorDescription);
            }
            writer.WritePropertyName("res");
            writer.WriteValue(obj.IsResettable);
            writer.WritePropertyName("blk");
            writer.WriteValue(obj.IsBlocking);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.ConsumptionsSettingsDTO

        /// <summary>
        /// Reads consumption settings: three enums through ParsePrimitive, and two costs through
        /// ReadAsDouble, which advances to the value and converts it in one call. That is why those
        /// cases have no separate reader.Read().
        /// </summary>
        public static BrineNex.Common.Communications.Models.ConsumptionsSettingsDTO Parse_BrineNex_Common_Communications_Models_ConsumptionsSettingsDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.ConsumptionsSettingsDTO item = new BrineNex.Common.Communications.Models.ConsumptionsSettingsDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "currency":
                            reader.Read();
                            tt = reader.TokenType;
                            // The enum conversion happens inside ParsePrimitive. This method
                            // passes only the target enum type.
                            if (tt != JsonToken.Null) item.Currency = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eCurrencyDTO>(reader);
                            break;
                        case "gasType":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.GasType = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eGasTypeDTO>(reader);
                            break;
                        case "gasEnergyUnit":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.GasEnergyUnit = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eGasEnergyUnitDTO>(reader);
                            break;
                        case "elecCost":
                            // ReadAsDouble returns null for a JSON null and leaves TokenType as
                            // Null, so the check below skips it. ElectricityCost takes the double?
                            // as it is, without .Value, because it can itself be empty.
                            var temp2 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.ElectricityCost = temp2;
                            break;
                        case "gasCost":
                            // Same pattern as elecCost. A null or missing gasCost leaves GasCost
                            // empty.
                            var temp3 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.GasCost = temp3;
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// The three enums are always written. The costs are written only when they hold a value,
        /// so an empty ElectricityCost and a missing "elecCost" key describe the same state in both
        /// directions.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_ConsumptionsSettingsDTO(BrineNex.Common.Communications.Models.ConsumptionsSettingsDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            writer.WritePropertyName("currency");
            // JsonWriter has no overload for this enum type, so the call binds to
            // WriteValue(object).
            writer.WriteValue(obj.Currency);
            writer.WritePropertyName("gasType");
            writer.WriteValue(obj.GasType);
            writer.WritePropertyName("gasEnergyUnit");
            writer.WriteValue(obj.GasEnergyUnit);
            // HasValue guards the .Value below. An empty cost is left out instead of being written
            // as null.
            if(obj.ElectricityCost.HasValue) {
                writer.WritePropertyName("elecCost");
                writer.WriteValue(obj.ElectricityCost.Value);
            }
            if(obj.GasCost.HasValue) {
                writer.WritePropertyName("gasCost");
                writer.WriteValue(obj.GasCost.Value);
            }
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.GeofenceConfigDTO

        /// <summary>
        /// Reads a geofence as three doubles. A missing or null key keeps that field's default, so
        /// {"lat":45.1} sets only Latitude.
        /// </summary>
        public static BrineNex.Common.Communications.Models.GeofenceConfigDTO Parse_BrineNex_Common_Communications_Models_GeofenceConfigDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.GeofenceConfigDTO item = new BrineNex.Common.Communications.Models.GeofenceConfigDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "lat":
                            var temp2 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            // Latitude takes a plain double, so .Value unwraps the double? from
                            // ReadAsDouble. The Null check runs first because ReadAsDouble returns
                            // null for a JSON null, and .Value on that would throw.
                            if (tt != JsonToken.Null) item.Latitude = temp2.Value;
                            break;
                        case "lng":
                            var temp3 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Longitude = temp3.Value;
                            break;
                        case "radius":
                            var temp4 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Radius = temp4.Value;
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// All three numbers are written on every call, so the output always has lat, lng and
        /// radius, even when they are the defaults.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_GeofenceConfigDTO(BrineNex.Common.Communications.Models.GeofenceConfigDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            writer.WritePropertyName("lat");
            // Doubles are written in round-trip form, so 45.1 reads back as the same double.
            writer.WriteValue(obj.Latitude);
            writer.WritePropertyName("lng");
            writer.WriteValue(obj.Longitude);
            writer.WritePropertyName("radius");
            writer.WriteValue(obj.Radius);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.GmapsCountryBoundsDTO

        /// <summary>
        /// Reads a country box from six doubles (the corners under neLat/neLng and swLat/swLng, and
        /// a marker point under markerLat/markerLng) plus a country string. Each double is
        /// unwrapped only after the Null check.
        /// </summary>
        public static BrineNex.Common.Communications.Models.GmapsCountryBoundsDTO Parse_BrineNex_Common_Communications_Models_GmapsCountryBoundsDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.GmapsCountryBoundsDTO item = new BrineNex.Common.Communications.Models.GmapsCountryBoundsDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "country":
                            reader.Read();
                            tt = reader.TokenType;
                            // "country" fills CountryCode here, as it does in LocationDTO. The two
                            // types share this key.
                            if (tt != JsonToken.Null) item.CountryCode = parser.ParsePrimitive<string>(reader);
                            break;
                        case "neLat":
                            var temp2 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            // ReadAsDouble accepts an integer token too, so "neLat":45 gives 45.0.
                            if (tt != JsonToken.Null) item.NeLatitude = temp2.Value;
                            break;
                        case "neLng":
                            var temp3 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.NeLongitude = temp3.Value;
                            break;
                        case "swLat":
                            var temp4 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.SwLatitude = temp4.Value;
                            break;
                        case "swLng":
                            var temp5 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.SwLongitude = temp5.Value;
                            break;
                        case "markerLat":
                            var temp6 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.MarkerLatitude = temp6.Value;
                            break;
                        case "markerLng":
                            var temp7 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.MarkerLongitude = temp7.Value;
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Reached from the AccountDTO serializer under "CountryBounds". All six doubles are always
        /// written, and the country only when non-null.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_GmapsCountryBoundsDTO(BrineNex.Common.Communications.Models.GmapsCountryBoundsDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            // The only optional field. Without it the object still has six keys.
            if (obj.CountryCode != null) {
                writer.WritePropertyName("country");
                writer.WriteValue(obj.CountryCode);
            }
            writer.WritePropertyName("neLat");
            writer.WriteValue(obj.NeLatitude);
            writer.WritePropertyName("neLng");
            writer.WriteValue(obj.NeLongitude);
            writer.WritePropertyName("swLat");
            writer.WriteValue(obj.SwLatitude);
            writer.WritePropertyName("swLng");
            writer.WriteValue(obj.SwLongitude);
            writer.WritePropertyName("markerLat");
            writer.WriteValue(obj.MarkerLatitude);
            writer.WritePropertyName("markerLng");
            writer.WriteValue(obj.MarkerLongitude);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.LocationDTO

        /// <summary>
        /// Reads a location: names and the postal code as strings, the ids under "city", "adm1" and
        /// "adm2" as longs, and latitude, longitude and radius as doubles.
        /// </summary>
        public static BrineNex.Common.Communications.Models.LocationDTO Parse_BrineNex_Common_Communications_Models_LocationDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.LocationDTO item = new BrineNex.Common.Communications.Models.LocationDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "country":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.CountryCode = parser.ParsePrimitive<string>(reader);
                            break;
                        case "addr":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Address = parser.ParsePrimitive<string>(reader);
                            break;
                        case "cityName":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.CityName = parser.ParsePrimitive<string>(reader);
                            break;
                        case "city":
                            reader.Read();
                            tt = reader.TokenType;
                            // The ids are parsed as long, so values beyond the int range survive.
                            // A null keeps the default, which the serializer then writes back as a
                            // number.
                            if (tt != JsonToken.Null) item.CityId = parser.ParsePrimitive<long>(reader);
                            break;
                        case "adm1Name":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Admin1Name = parser.ParsePrimitive<string>(reader);
                            break;
                        case "adm1":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Admin1Id = parser.ParsePrimitive<long>(reader);
                            break;
                        case "adm2Name":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Admin2Name = parser.ParsePrimitive<string>(reader);
                            break;
                        case "adm2":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Admin2Id = parser.ParsePrimitive<long>(reader);
                            break;
                        case "postalCode":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.PostalCode = parser.ParsePrimitive<string>(reader);
                            break;
                        case "lat":
                            var temp2 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            // Same key names "lat", "lng" and "radius" as GeofenceConfigDTO, with
                            // the same double handling.
                            if (tt != JsonToken.Null) item.Latitude = temp2.Value;
                            break;
                        case "lng":
                            var temp3 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Longitude = temp3.Value;
                            break;
                        case "radius":
                            var temp4 = reader.ReadAsDouble();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Radius = temp4.Value;
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes a location. Only the five strings are optional, so a LocationDTO with every
        /// string null still yields the three ids and three doubles.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_LocationDTO(BrineNex.Common.Communications.Models.LocationDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.CountryCode != null) {
                writer.WritePropertyName("country");
                writer.WriteValue(obj.CountryCode);
            }
            if (obj.Address != null) {
                writer.WritePropertyName("addr");
                writer.WriteValue(obj.Address);
            }
            if (obj.CityName != null) {
                writer.WritePropertyName("cityName");
                writer.WriteValue(obj.CityName);
            }
            // The ids are written even when they are 0. A consumer cannot tell an unset id from a
            // real 0 by the key being present.
            writer.WritePropertyName("city");
            writer.WriteValue(obj.CityId);
            if (obj.Admin1Name != null) {
                writer.WritePropertyName("adm1Name");
                writer.WriteValue(obj.Admin1Name);
            }
            writer.WritePropertyName("adm1");
            writer.WriteValue(obj.Admin1Id);
            if (obj.Admin2Name != null) {
                writer.WritePropertyName("adm2Name");
                writer.WriteValue(obj.Admin2Name);
            }
            writer.WritePropertyName("adm2");
            writer.WriteValue(obj.Admin2Id);
            if (obj.PostalCode != null) {
                writer.WritePropertyName("postalCode");
                writer.WriteValue(obj.PostalCode);
            }
            writer.WritePropertyName("lat");
            writer.WriteValue(obj.Latitude);
            writer.WritePropertyName("lng");
            writer.WriteValue(obj.Longitude);
            writer.WritePropertyName("radius");
            writer.WriteValue(obj.Radius);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.LoginRequestDTO

        /// <summary>
        /// Reads a login request from four keys: "usr" and "pwd" as strings, and "imp" and
        /// "notTrack" as booleans.
        /// </summary>
        public static BrineNex.Common.Communications.Models.LoginRequestDTO Parse_BrineNex_Common_Communications_Models_LoginRequestDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.LoginRequestDTO item = new BrineNex.Common.Communications.Models.LoginRequestDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "usr":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.UserName = parser.ParsePrimitive<string>(reader);
                            break;
                        case "pwd":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Password = parser.ParsePrimitive<string>(reader);
                            break;
                        case "imp":
                            reader.Read();
                            tt = reader.TokenType;
                            // A null "imp" keeps the constructor's Impersonate value rather than
                            // setting false.
                            if (tt != JsonToken.Null) item.Impersonate = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "notTrack":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.NotTrack = parser.ParsePrimitive<bool>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes "usr" and "pwd" only when set, and the two flags always. A request with both
        /// strings null still produces {"imp":...,"notTrack":...}.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_LoginRequestDTO(BrineNex.Common.Communications.Models.LoginRequestDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.UserName != null) {
                writer.WritePropertyName("usr");
                writer.WriteValue(obj.UserName);
            }
            if (obj.Password != null) {
                writer.WritePropertyName("pwd");
                writer.WriteValue(obj.Password);
            }
            // Flags are written even when false, so the receiver always sees both keys.
            writer.WritePropertyName("imp");
            writer.WriteValue(obj.Impersonate);
            writer.WritePropertyName("notTrack");
            writer.WriteValue(obj.NotTrack);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.LoginResultDTO_V2

        /// <summary>
        /// Reads a login result: an auth token under "token" and a whole AccountDTO under "act".
        /// The account may carry a GmapsCountryBoundsDTO, so one call can descend three objects
        /// deep.
        /// </summary>
        public static BrineNex.Common.Communications.Models.LoginResultDTO_V2 Parse_BrineNex_Common_Communications_Models_LoginResultDTO_V2(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.LoginResultDTO_V2 item = new BrineNex.Common.Communications.Models.LoginResultDTO_V2();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "token":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.AuthToken = parser.ParsePrimitive<string>(reader);
                            break;
                    }
                    switch (pname) {
                        case "act":
                            reader.Read();
                            tt = reader.TokenType;
                            // The account object is read by the IJsonParser starting on its
                            // StartObject. Control returns here with the reader on that object's
                            // EndObject.
                            if (tt != JsonToken.Null) item.Account = parser.Parse<BrineNex.Common.Communications.Models.AccountDTO>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes the token and, when present, the nested account. Each is left out when null.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_LoginResultDTO_V2(BrineNex.Common.Communications.Models.LoginResultDTO_V2 obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.AuthToken != null) {
                writer.WritePropertyName("token");
                writer.WriteValue(obj.AuthToken);
            }
            if (obj.Account != null) {
                writer.WritePropertyName("act");
                // A direct call, so the account's own null rules apply inside it. Its password
                // fields are written whenever they are non-null.
                Serialize_BrineNex_Common_Communications_Models_AccountDTO(obj.Account, writer);
            }
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.MobileDeviceEventDTO

        /// <summary>
        /// Reads a device event: a device id under "uniqueId", an enum under "event", a string
        /// under "args", app id and version, an OS enum under "os", a user name, and a nested
        /// MobileDeviceInfoDTO under "deviceInfo".
        /// </summary>
        public static BrineNex.Common.Communications.Models.MobileDeviceEventDTO Parse_BrineNex_Common_Communications_Models_MobileDeviceEventDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.MobileDeviceEventDTO item = new BrineNex.Common.Communications.Models.MobileDeviceEventDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "uniqueId":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.MobileDeviceId = parser.ParsePrimitive<string>(reader);
                            break;
                        case "event":
                            reader.Read();
                            tt = reader.TokenType;
                            // The event kind is an eMobileDeviceEventDTO converted by
                            // ParsePrimitive. A null keeps the default kind.
                            if (tt != JsonToken.Null) item.Event = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eMobileDeviceEventDTO>(reader);
                            break;
                        case "args":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.EventArgs = parser.ParsePrimitive<string>(reader);
                            break;
                        case "appId":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.AppId = parser.ParsePrimitive<string>(reader);
                            break;
                        case "appVersion":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.AppVersion = parser.ParsePrimitive<string>(reader);
                            break;
                        case "os":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.MobileOperatingSystem = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eMobileOperatingSystemDTO>(reader);
                            break;
                        case "userName":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.UserName = parser.ParsePrimitive<string>(reader);
                            break;
                    }
                    switch (pname) {
                        case "deviceInfo":
                            reader.Read();
                            tt = reader.TokenType;
                            // The nested device info is read through the IJsonParser, while the
                            // serializer calls the info's Serialize_ method directly.
                            if (tt != JsonToken.Null) item.MobileDeviceInfo = parser.Parse<BrineNex.Common.Communications.Models.MobileDeviceInfoDTO>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes "deviceInfo" before "userName", the reverse of the parser's case order. Matching
        /// is by key, so the order on the wire does not matter.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_MobileDeviceEventDTO(BrineNex.Common.Communications.Models.MobileDeviceEventDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.MobileDeviceId != null) {
                writer.WritePropertyName("uniqueId");
                writer.WriteValue(obj.MobileDeviceId);
            }
            writer.WritePropertyName("event");
            // The two enums, "event" and "os", are the only keys written on every call.
            writer.WriteValue(obj.Event);
            if (obj.EventArgs != null) {
                writer.WritePropertyName("args");
                writer.WriteValue(obj.EventArgs);
            }
            if (obj.AppId != null) {
                writer.WritePropertyName("appId");
                writer.WriteValue(obj.AppId);
            }
            if (obj.AppVersion != null) {
                writer.WritePropertyName("appVersion");
                writer.WriteValue(obj.AppVersion);
            }
            writer.WritePropertyName("os");
            writer.WriteValue(obj.MobileOperatingSystem);
            if (obj.MobileDeviceInfo != null) {
                writer.WritePropertyName("deviceInfo");
                // The nested serializer writes nothing for null, so the null check above keeps
                // "deviceInfo" from standing without a value.
                Serialize_BrineNex_Common_Communications_Models_MobileDeviceInfoDTO(obj.MobileDeviceInfo, writer);
            }
            if (obj.UserName != null) {
                writer.WritePropertyName("userName");
                writer.WriteValue(obj.UserName);
            }
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.MobileDeviceInfoDTO

        /// <summary>
        /// Reads three optional strings, "man", "model" and "osVer", into Manufacturer, Model and
        /// OperatingSystemVersion.
        /// </summary>
        public static BrineNex.Common.Communications.Models.MobileDeviceInfoDTO Parse_BrineNex_Common_Communications_Models_MobileDeviceInfoDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.MobileDeviceInfoDTO item = new BrineNex.Common.Communications.Models.MobileDeviceInfoDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "man":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Manufacturer = parser.ParsePrimitive<string>(reader);
                            break;
                        case "model":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Model = parser.ParsePrimitive<string>(reader);
                            break;
                        case "osVer":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.OperatingSystemVersion = parser.ParsePrimitive<string>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes only the strings that are non-null, so an info object with all three null becomes
        /// {}.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_MobileDeviceInfoDTO(BrineNex.Common.Communications.Models.MobileDeviceInfoDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.Manufacturer != null) {
                writer.WritePropertyName("man");
                writer.WriteValue(obj.Manufacturer);
            }
            if (obj.Model != null) {
                writer.WritePropertyName("model");
                writer.WriteValue(obj.Model);
            }
            if (obj.OperatingSystemVersion != null) {
                writer.WritePropertyName("osVer");
                writer.WriteValue(obj.OperatingSystemVersion);
            }
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.NewMobileAppUserSessionDTO

        /// <summary>
        /// The keys here are the property names themselves, unlike the abbreviated keys of
        /// MobileDeviceEventDTO. The same OS enum travels as "MobileOperatingSystem" here and as
        /// "os" there.
        /// </summary>
        public static BrineNex.Common.Communications.Models.NewMobileAppUserSessionDTO Parse_BrineNex_Common_Communications_Models_NewMobileAppUserSessionDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.NewMobileAppUserSessionDTO item = new BrineNex.Common.Communications.Models.NewMobileAppUserSessionDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "TimeZoneOffsetAsSeconds":
                            reader.Read();
                            tt = reader.TokenType;
                            // The offset is an int taken as sent. No unit conversion happens in
                            // this method.
                            if (tt != JsonToken.Null) item.TimeZoneOffsetAsSeconds = parser.ParsePrimitive<int>(reader);
                            break;
                        case "UserId":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.UserId = parser.ParsePrimitive<string>(reader);
                            break;
                        case "UserCountry":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.UserCountry = parser.ParsePrimitive<string>(reader);
                            break;
                        case "MobileOperatingSystem":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.MobileOperatingSystem = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eMobileOperatingSystemDTO>(reader);
                            break;
                        case "AppId":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.AppId = parser.ParsePrimitive<string>(reader);
                            break;
                        case "AppVersion":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.AppVersion = parser.ParsePrimitive<string>(reader);
                            break;
                        case "MobileOperatingSystemVersion":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.MobileOperatingSystemVersion = parser.ParsePrimitive<string>(reader);
                            break;
                        case "DeviceUuid":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.DeviceUuid = parser.ParsePrimitive<string>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes TimeZoneOffsetAsSeconds and MobileOperatingSystem on every call, and each of the
        /// six string properties only when it is non-null.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_NewMobileAppUserSessionDTO(BrineNex.Common.Communications.Models.NewMobileAppUserSessionDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            // An int, so an offset of 0 is written, not left out.
            writer.WritePropertyName("TimeZoneOffsetAsSeconds");
            writer.WriteValue(obj.TimeZoneOffsetAsSeconds);
            if (obj.UserId != null) {
                writer.WritePropertyName("UserId");
                writer.WriteValue(obj.UserId);
            }
            if (obj.UserCountry != null) {
                writer.WritePropertyName("UserCountry");
                writer.WriteValue(obj.UserCountry);
            }
            writer.WritePropertyName("MobileOperatingSystem");
            writer.WriteValue(obj.MobileOperatingSystem);
            if (obj.AppId != null) {
                writer.WritePropertyName("AppId");
                writer.WriteValue(obj.AppId);
            }
            if (obj.AppVersion != null) {
                writer.WritePropertyName("AppVersion");
                writer.WriteValue(obj.AppVersion);
            }
            if (obj.MobileOperatingSystemVersion != null) {
                writer.WritePropertyName("MobileOperatingSystemVersion");
                writer.WriteValue(obj.MobileOperatingSystemVersion);
            }
            if (obj.DeviceUuid != null) {
                writer.WritePropertyName("DeviceUuid");
                writer.WriteValue(obj.DeviceUuid);
            }
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDailyPlanDTO

        /// <summary>
        /// Reads one Remote daily plan: the days it applies to, as a DayOfWeek array under "days",
        /// and its slices, as PackedDaySliceDTO objects under "slices".
        /// </summary>
        public static BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDailyPlanDTO Parse_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedDailyPlanDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDailyPlanDTO item = new BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDailyPlanDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "days":
                            // After Read the reader is on the array's StartArray. The whole array
                            // goes to ParseArray, which is responsible for the elements.
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) {
                                var temp2 = parser.ParseArray<System.DayOfWeek>(reader);
                                item.Days = temp2;
                            }
                            break;
                    }
                    switch (pname) {
                        case "slices":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) {
                                // Slices are parsed as objects, each one by the type registered
                                // for PackedDaySliceDTO.
                                var temp2 = parser.ParseArray<BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDaySliceDTO>(reader);
                                item.Slices = temp2;
                            }
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes each non-null list as a JSON array with explicit start and end tokens. A null
        /// list leaves its key out, while an empty list writes [].
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedDailyPlanDTO(BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDailyPlanDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.Days != null) {
                writer.WritePropertyName("days");
                // WriteStartArray must pair with the WriteEndArray below. Anything written in
                // between becomes an element.
                writer.WriteStartArray();
                foreach(var item in obj.Days) {
                    writer.WriteValue(item);
                }
                writer.WriteEndArray();
            }
            if (obj.Slices != null) {
                writer.WritePropertyName("slices");
                writer.WriteStartArray();
                foreach(var item in obj.Slices) {
                    // A null slice is written as an explicit JSON null, because the slice
                    // serializer writes nothing for null. Without this the array would lose that
                    // entry and shift the later ones down by one.
                    if (item == null) writer.WriteNull(); else Serialize_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedDaySliceDTO(item, writer);
                }
                writer.WriteEndArray();
            }
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDaySliceDTO

        /// <summary>
        /// Reads a slice as two ints, "from" into FromMinute and "temp" into TemperatureId. For
        /// example, {"from":390,"temp":2} sets 390 and 2. Here "temp" is an int id, while the Velis
        /// plant types read the same key as a decimal temperature.
        /// </summary>
        public static BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDaySliceDTO Parse_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedDaySliceDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDaySliceDTO item = new BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDaySliceDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "from":
                            reader.Read();
                            tt = reader.TokenType;
                            // A null "from" keeps the default FromMinute, and the serializer later
                            // writes that default back.
                            if (tt != JsonToken.Null) item.FromMinute = parser.ParsePrimitive<int>(reader);
                            break;
                        case "temp":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.TemperatureId = parser.ParsePrimitive<int>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Both ints are written on every call, so each slice in an array has exactly these two
        /// keys.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedDaySliceDTO(BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDaySliceDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            writer.WritePropertyName("from");
            writer.WriteValue(obj.FromMinute);
            writer.WritePropertyName("temp");
            writer.WriteValue(obj.TemperatureId);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO

        /// <summary>
        /// Reads a Remote weekly plan: daily plans, allowed temperature ids, a default id, decimal
        /// "baseTemp" and "tick", a switch limit under "maxSwitches", the "ext" flag, and optional
        /// pilot extras under "pilot".
        /// </summary>
        public static BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO Parse_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedWeeklyPlanDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO item = new BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "plans":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) {
                                var temp2 = parser.ParseArray<BrineNex.Common.Communications.Models.Remote.TimeProg.PackedDailyPlanDTO>(reader);
                                item.DailyPlans = temp2;
                            }
                            break;
                        case "allowedTemp":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) {
                                // The allowed ids arrive as a plain int array. Each element is
                                // left to ParseArray.
                                var temp2 = parser.ParseArray<System.Int32>(reader);
                                item.AllowedTemperatureIds = temp2;
                            }
                            break;
                        case "defaultTemp":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.DefaultTemperatureId = parser.ParsePrimitive<int>(reader);
                            break;
                        case "baseTemp":
                            // ReadAsDecimal keeps a value such as 0.5 exact. .Value unwraps it
                            // only after the Null check, since the reader returns null for a JSON
                            // null.
                            var temp4 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.BaseTemp = temp4.Value;
                            break;
                        case "tick":
                            var temp5 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Tick = temp5.Value;
                            break;
                        case "maxSwitches":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.MaxDailySwitches = parser.ParsePrimitive<int>(reader);
                            break;
                        case "ext":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.IsExtended = parser.ParsePrimitive<bool>(reader);
                            break;
                    }
                    switch (pname) {
                        case "pilot":
                            reader.Read();
                            tt = reader.TokenType;
                            // The pilot extras are parsed as a nested object through the
                            // IJsonParser. A null leaves PilotExtras at its default.
                            if (tt != JsonToken.Null) item.PilotExtras = parser.Parse<BrineNex.Common.Communications.Models.Remote.TimeProg.PilotExtrasDTO>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// The numbers and the flag are always written, and the two arrays and the pilot extras
        /// only when non-null.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedWeeklyPlanDTO(BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.DailyPlans != null) {
                writer.WritePropertyName("plans");
                writer.WriteStartArray();
                foreach(var item in obj.DailyPlans) {
                    // As with slices, a null daily plan becomes an explicit null so that list
                    // positions are kept.
                    if (item == null) writer.WriteNull(); else Serialize_BrineNex_Common_Communications_Models_Remote_TimeProg_PackedDailyPlanDTO(item, writer);
                }
                writer.WriteEndArray();
            }
            if (obj.AllowedTemperatureIds != null) {
                writer.WritePropertyName("allowedTemp");
                writer.WriteStartArray();
                foreach(var item in obj.AllowedTemperatureIds) {
                    writer.WriteValue(item);
                }
                writer.WriteEndArray();
            }
            writer.WritePropertyName("defaultTemp");
            writer.WriteValue(obj.DefaultTemperatureId);
            writer.WritePropertyName("baseTemp");
            // WriteValue(decimal) formats invariantly, so 0.5m is written as 0.5 whatever the
            // device culture.
            writer.WriteValue(obj.BaseTemp);
            writer.WritePropertyName("tick");
            writer.WriteValue(obj.Tick);
            writer.WritePropertyName("maxSwitches");
            writer.WriteValue(obj.MaxDailySwitches);
            writer.WritePropertyName("ext");
            writer.WriteValue(obj.IsExtended);
            if (obj.PilotExtras != null) {
                writer.WritePropertyName("pilot");
                Serialize_BrineNex_Common_Communications_Models_Remote_TimeProg_PilotExtrasDTO(obj.PilotExtras, writer);
            }
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Remote.TimeProg.PilotExtrasDTO

        /// <summary>
        /// Reads pilot extras: two nullable decimals under "comfT" and "reducT", the program type
        /// as text, the ints "quality" and "period", and the "hidden" flag.
        /// </summary>
        public static BrineNex.Common.Communications.Models.Remote.TimeProg.PilotExtrasDTO Parse_BrineNex_Common_Communications_Models_Remote_TimeProg_PilotExtrasDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Remote.TimeProg.PilotExtrasDTO item = new BrineNex.Common.Communications.Models.Remote.TimeProg.PilotExtrasDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "comfT":
                            var temp2 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            // ComfortTemp takes the decimal? unchanged. A JSON null and a missing
                            // key both leave it empty, and an empty value is then left out by the
                            // serializer.
                            if (tt != JsonToken.Null) item.ComfortTemp = temp2;
                            break;
                        case "reducT":
                            var temp3 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.ReducedTemp = temp3;
                            break;
                        case "progType":
                            reader.Read();
                            tt = reader.TokenType;
                            // The program type stays a string in ProgTypeAsText. No enum mapping
                            // is done here.
                            if (tt != JsonToken.Null) item.ProgTypeAsText = parser.ParsePrimitive<string>(reader);
                            break;
                        case "quality":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.PilotQuality = parser.ParsePrimitive<int>(reader);
                            break;
                        case "period":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.PilotPeriodicity = parser.ParsePrimitive<int>(reader);
                            break;
                        case "hidden":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Hidden = parser.ParsePrimitive<bool>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// The two decimals and the text are optional on output, while quality, period and hidden
        /// are always written.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Remote_TimeProg_PilotExtrasDTO(BrineNex.Common.Communications.Models.Remote.TimeProg.PilotExtrasDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            // HasValue decides whether "comfT" appears at all, so the JSON never carries
            // "comfT":null from this method.
            if(obj.ComfortTemp.HasValue) {
                writer.WritePropertyName("comfT");
                writer.WriteValue(obj.ComfortTemp.Value);
            }
            if(obj.ReducedTemp.HasValue) {
                writer.WritePropertyName("reducT");
                writer.WriteValue(obj.ReducedTemp.Value);
            }
            if (obj.ProgTypeAsText != null) {
                writer.WritePropertyName("progType");
                writer.WriteValue(obj.ProgTypeAsText);
            }
            writer.WritePropertyName("quality");
            writer.WriteValue(obj.PilotQuality);
            writer.WritePropertyName("period");
            writer.WriteValue(obj.PilotPeriodicity);
            writer.WritePropertyName("hidden");
            writer.WriteValue(obj.Hidden);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Velis.FuncStepItemDTO

        /// <summary>
        /// Reads a step item: an eFuncStepTypeDTO under "type" and decimals under "x" and "y". The
        /// single-letter keys match case-sensitively, so "X" would be skipped.
        /// </summary>
        public static BrineNex.Common.Communications.Models.Velis.FuncStepItemDTO Parse_BrineNex_Common_Communications_Models_Velis_FuncStepItemDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Velis.FuncStepItemDTO item = new BrineNex.Common.Communications.Models.Velis.FuncStepItemDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "type":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Type = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eFuncStepTypeDTO>(reader);
                            break;
                        case "x":
                            var temp2 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            // X is unwrapped with .Value after the Null check. A null "x" keeps
                            // its default.
                            if (tt != JsonToken.Null) item.X = temp2.Value;
                            break;
                        case "y":
                            var temp3 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Y = temp3.Value;
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// All three fields are written on every call, so a step item always has type, x and y.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Velis_FuncStepItemDTO(BrineNex.Common.Communications.Models.Velis.FuncStepItemDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            writer.WritePropertyName("type");
            writer.WriteValue(obj.Type);
            writer.WritePropertyName("x");
            writer.WriteValue(obj.X);
            writer.WritePropertyName("y");
            writer.WriteValue(obj.Y);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Velis.MedPlantDataDTO

        /// <summary>
        /// Reads this plant type's status. The keys gw, on, mode, temp and avShw are shared with
        /// PlantDataDTO and SePlantDataDTO, but each type maps its own set around them; this one
        /// adds procReqTemp, reqTemp, antiLeg, heatReq, eco, rmTm and pwrOpt.
        /// </summary>
        public static BrineNex.Common.Communications.Models.Velis.MedPlantDataDTO Parse_BrineNex_Common_Communications_Models_Velis_MedPlantDataDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Velis.MedPlantDataDTO item = new BrineNex.Common.Communications.Models.Velis.MedPlantDataDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "gw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.GatewayId = parser.ParsePrimitive<string>(reader);
                            break;
                        case "on":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.On = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "mode":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Mode = parser.ParsePrimitive<int>(reader);
                            break;
                        case "temp":
                            // The three temperatures are decimals from ReadAsDecimal, each
                            // unwrapped only after its Null check.
                            var temp2 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.WaterTemperature = temp2.Value;
                            break;
                        case "procReqTemp":
                            var temp3 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.ProcessedRequestedTemperature = temp3.Value;
                            break;
                        case "reqTemp":
                            var temp4 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.RequestedTemperature = temp4.Value;
                            break;
                        case "antiLeg":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.AntilegionellaRunning = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "heatReq":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.HeatRequest = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "eco":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.EcoActive = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "rmTm":
                            reader.Read();
                            tt = reader.TokenType;
                            // The remaining time goes through ParsePrimitive<TimeSpan>. On output,
                            // WriteValue(TimeSpan) writes a string such as "01:30:00", so the
                            // parser must accept that form for a round trip.
                            if (tt != JsonToken.Null) item.RemainingTime = parser.ParsePrimitive<TimeSpan>(reader);
                            break;
                        case "avShw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.AvailableShowers = parser.ParsePrimitive<int>(reader);
                            break;
                        case "pwrOpt":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.PowerOptionOn = parser.ParsePrimitive<bool>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Only GatewayId is optional here. Every other field, the TimeSpan included, is written on
        /// each call.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Velis_MedPlantDataDTO(BrineNex.Common.Communications.Models.Velis.MedPlantDataDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.GatewayId != null) {
                writer.WritePropertyName("gw");
                writer.WriteValue(obj.GatewayId);
            }
            writer.WritePropertyName("on");
            writer.WriteValue(obj.On);
            writer.WritePropertyName("mode");
            writer.WriteValue(obj.Mode);
            writer.WritePropertyName("temp");
            writer.WriteValue(obj.WaterTemperature);
            writer.WritePropertyName("procReqTemp");
            writer.WriteValue(obj.ProcessedRequestedTemperature);
            writer.WritePropertyName("reqTemp");
            writer.WriteValue(obj.RequestedTemperature);
            writer.WritePropertyName("antiLeg");
            writer.WriteValue(obj.AntilegionellaRunning);
            writer.WritePropertyName("heatReq");
            writer.WriteValue(obj.HeatRequest);
            writer.WritePropertyName("eco");
            writer.WriteValue(obj.EcoActive);
            writer.WritePropertyName("rmTm");
            // Written as a quoted invariant-culture string, not as a number of seconds.
            writer.WriteValue(obj.RemainingTime);
            writer.WritePropertyName("avShw");
            writer.WriteValue(obj.AvailableShowers);
            writer.WritePropertyName("pwrOpt");
            writer.WriteValue(obj.PowerOptionOn);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Velis.PlantDataDTO

        /// <summary>
        /// Reads the plant status with shower counters (available, requested, max available, max
        /// requestable and processed requested) plus "state", the "tmP1" time with its "shwP1"
        /// count, the remaining time and the water temperature.
        /// </summary>
        public static BrineNex.Common.Communications.Models.Velis.PlantDataDTO Parse_BrineNex_Common_Communications_Models_Velis_PlantDataDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Velis.PlantDataDTO item = new BrineNex.Common.Communications.Models.Velis.PlantDataDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "gw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.GatewayId = parser.ParsePrimitive<string>(reader);
                            break;
                        case "on":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.On = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "mode":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Mode = parser.ParsePrimitive<int>(reader);
                            break;
                        case "state":
                            reader.Read();
                            tt = reader.TokenType;
                            // Both "mode" and "state" are plain ints here, with no enum mapping in
                            // either direction.
                            if (tt != JsonToken.Null) item.State = parser.ParsePrimitive<int>(reader);
                            break;
                        case "eco":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.EcoActive = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "avShw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.AvailableShowers = parser.ParsePrimitive<int>(reader);
                            break;
                        case "reqShw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.RequestedShowers = parser.ParsePrimitive<int>(reader);
                            break;
                        case "temp":
                            var temp2 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.WaterTemperature = temp2.Value;
                            break;
                        case "tmP1":
                            reader.Read();
                            tt = reader.TokenType;
                            // "tmP1" is a TimeSpan like "rmTm" and goes through the same
                            // ParsePrimitive conversion.
                            if (tt != JsonToken.Null) item.TimeP1 = parser.ParsePrimitive<TimeSpan>(reader);
                            break;
                        case "shwP1":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.ShowersP1 = parser.ParsePrimitive<int>(reader);
                            break;
                        case "rmTm":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.RemainingTime = parser.ParsePrimitive<TimeSpan>(reader);
                            break;
                        case "maxAvShw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.MaxAvailableShowers = parser.ParsePrimitive<int>(reader);
                            break;
                        case "maxReqShw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.MaxRequestableShowers = parser.ParsePrimitive<int>(reader);
                            break;
                        case "procReqShw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.ProcessedRequestedShowers = parser.ParsePrimitive<int>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes everything except a null GatewayId, so the output of this type always has 13
        /// keys.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Velis_PlantDataDTO(BrineNex.Common.Communications.Models.Velis.PlantDataDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.GatewayId != null) {
                writer.WritePropertyName("gw");
                writer.WriteValue(obj.GatewayId);
            }
            writer.WritePropertyName("on");
            writer.WriteValue(obj.On);
            writer.WritePropertyName("mode");
            writer.WriteValue(obj.Mode);
            writer.WritePropertyName("state");
            writer.WriteValue(obj.State);
            writer.WritePropertyName("eco");
            writer.WriteValue(obj.EcoActive);
            writer.WritePropertyName("avShw");
            writer.WriteValue(obj.AvailableShowers);
            writer.WritePropertyName("reqShw");
            writer.WriteValue(obj.RequestedShowers);
            writer.WritePropertyName("temp");
            writer.WriteValue(obj.WaterTemperature);
            writer.WritePropertyName("tmP1");
            // Both TimeSpans are written as strings by WriteValue(TimeSpan).
            writer.WriteValue(obj.TimeP1);
            writer.WritePropertyName("shwP1");
            writer.WriteValue(obj.ShowersP1);
            writer.WritePropertyName("rmTm");
            writer.WriteValue(obj.RemainingTime);
            writer.WritePropertyName("maxAvShw");
            writer.WriteValue(obj.MaxAvailableShowers);
            writer.WritePropertyName("maxReqShw");
            writer.WriteValue(obj.MaxRequestableShowers);
            writer.WritePropertyName("procReqShw");
            writer.WriteValue(obj.ProcessedRequestedShowers);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Velis.SePlantDataDTO

        /// <summary>
        /// Reads a plant status with the same temperature keys as MedPlantDataDTO plus
        /// "boostReqTemp", and without "eco", "rmTm" or "pwrOpt". Those keys would be skipped here.
        /// </summary>
        public static BrineNex.Common.Communications.Models.Velis.SePlantDataDTO Parse_BrineNex_Common_Communications_Models_Velis_SePlantDataDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Velis.SePlantDataDTO item = new BrineNex.Common.Communications.Models.Velis.SePlantDataDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "gw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.GatewayId = parser.ParsePrimitive<string>(reader);
                            break;
                        case "on":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.On = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "mode":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Mode = parser.ParsePrimitive<int>(reader);
                            break;
                        case "temp":
                            var temp2 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.WaterTemperature = temp2.Value;
                            break;
                        case "procReqTemp":
                            var temp3 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.ProcessedRequestedTemperature = temp3.Value;
                            break;
                        case "reqTemp":
                            var temp4 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.RequestedTemperature = temp4.Value;
                            break;
                        case "boostReqTemp":
                            var temp5 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            // The boost temperature is a decimal, unwrapped after the Null check
                            // like the other three.
                            if (tt != JsonToken.Null) item.BoostRequestedTemperature = temp5.Value;
                            break;
                        case "antiLeg":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.AntilegionellaRunning = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "heatReq":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.HeatRequest = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "avShw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.AvailableShowers = parser.ParsePrimitive<int>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes all ten fields, dropping only a null GatewayId.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Velis_SePlantDataDTO(BrineNex.Common.Communications.Models.Velis.SePlantDataDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.GatewayId != null) {
                writer.WritePropertyName("gw");
                writer.WriteValue(obj.GatewayId);
            }
            writer.WritePropertyName("on");
            writer.WriteValue(obj.On);
            writer.WritePropertyName("mode");
            writer.WriteValue(obj.Mode);
            writer.WritePropertyName("temp");
            writer.WriteValue(obj.WaterTemperature);
            writer.WritePropertyName("procReqTemp");
            writer.WriteValue(obj.ProcessedRequestedTemperature);
            writer.WritePropertyName("reqTemp");
            writer.WriteValue(obj.RequestedTemperature);
            writer.WritePropertyName("boostReqTemp");
            writer.WriteValue(obj.BoostRequestedTemperature);
            writer.WritePropertyName("antiLeg");
            writer.WriteValue(obj.AntilegionellaRunning);
            writer.WritePropertyName("heatReq");
            writer.WriteValue(obj.HeatRequest);
            writer.WritePropertyName("avShw");
            writer.WriteValue(obj.AvailableShowers);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Velis.SlpPlantDataDTO

        /// <summary>
        /// Reads a plant whose "mode" is an eSlpPlantModeDTO enum, unlike the int "mode" of the
        /// other plant types. Its water temperature is keyed "waterTemp", not "temp".
        /// </summary>
        public static BrineNex.Common.Communications.Models.Velis.SlpPlantDataDTO Parse_BrineNex_Common_Communications_Models_Velis_SlpPlantDataDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Velis.SlpPlantDataDTO item = new BrineNex.Common.Communications.Models.Velis.SlpPlantDataDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "gw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.GatewayId = parser.ParsePrimitive<string>(reader);
                            break;
                        case "on":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.On = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "mode":
                            reader.Read();
                            tt = reader.TokenType;
                            // Same key "mode" as the other plant types, but stored in PlantMode as
                            // an enum. A payload meant for another type could fail here.
                            if (tt != JsonToken.Null) item.PlantMode = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eSlpPlantModeDTO>(reader);
                            break;
                        case "waterTemp":
                            var temp2 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.WaterTemperature = temp2.Value;
                            break;
                        case "comfortTemp":
                            var temp3 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.ComfortTemperature = temp3.Value;
                            break;
                        case "reducedTemp":
                            var temp4 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.ReducedTemperature = temp4.Value;
                            break;
                        case "procReqTemp":
                            var temp5 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.ProcessedRequestedTemperature = temp5.Value;
                            break;
                        case "opMode":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.OperativeMode = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eSlpOperativeModeDTO>(reader);
                            break;
                        case "holidayUntil":
                            reader.Read();
                            tt = reader.TokenType;
                            // HolidayUntil goes through ParseNullablePrimitive, so it can be
                            // empty. The Null check keeps a JSON null from reaching it, leaving it
                            // at its default.
                            if (tt != JsonToken.Null) item.HolidayUntil = parser.ParseNullablePrimitive<DateTime>(reader);
                            break;
                        case "boostOn":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.BoostOn = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "hpState":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.HpState = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eSlpHpStateDTO>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes the enums, decimals and flags always, and HolidayUntil only when it has a value.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Velis_SlpPlantDataDTO(BrineNex.Common.Communications.Models.Velis.SlpPlantDataDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.GatewayId != null) {
                writer.WritePropertyName("gw");
                writer.WriteValue(obj.GatewayId);
            }
            writer.WritePropertyName("on");
            writer.WriteValue(obj.On);
            writer.WritePropertyName("mode");
            writer.WriteValue(obj.PlantMode);
            writer.WritePropertyName("waterTemp");
            writer.WriteValue(obj.WaterTemperature);
            writer.WritePropertyName("comfortTemp");
            writer.WriteValue(obj.ComfortTemperature);
            writer.WritePropertyName("reducedTemp");
            writer.WriteValue(obj.ReducedTemperature);
            writer.WritePropertyName("procReqTemp");
            writer.WriteValue(obj.ProcessedRequestedTemperature);
            writer.WritePropertyName("opMode");
            writer.WriteValue(obj.OperativeMode);
            // An empty HolidayUntil leaves the key out, and the parser then leaves the property at
            // its default.
            if(obj.HolidayUntil.HasValue) {
                writer.WritePropertyName("holidayUntil");
                writer.WriteValue(obj.HolidayUntil.Value);
            }
            writer.WritePropertyName("boostOn");
            writer.WriteValue(obj.BoostOn);
            writer.WritePropertyName("hpState");
            writer.WriteValue(obj.HpState);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Velis.TimeProg.PackedDailyPlanDTO

        /// <summary>
        /// Reads a Velis daily plan: the same "days" array as the Remote plan, with scheduled
        /// showers under "shws" in place of slices.
        /// </summary>
        public static BrineNex.Common.Communications.Models.Velis.TimeProg.PackedDailyPlanDTO Parse_BrineNex_Common_Communications_Models_Velis_TimeProg_PackedDailyPlanDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Velis.TimeProg.PackedDailyPlanDTO item = new BrineNex.Common.Communications.Models.Velis.TimeProg.PackedDailyPlanDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "days":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) {
                                var temp2 = parser.ParseArray<System.DayOfWeek>(reader);
                                item.Days = temp2;
                            }
                            break;
                        case "shws":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) {
                                // Each shower entry is an object, parsed through ParseArray with
                                // the ScheduledShowersDTO element type.
                                var temp2 = parser.ParseArray<BrineNex.Common.Communications.Models.Velis.TimeProg.ScheduledShowersDTO>(reader);
                                item.ScheduledShowers = temp2;
                            }
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes days and showers as arrays when their lists are non-null, and leaves each key out
        /// otherwise.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Velis_TimeProg_PackedDailyPlanDTO(BrineNex.Common.Communications.Models.Velis.TimeProg.PackedDailyPlanDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.Days != null) {
                writer.WritePropertyName("days");
                writer.WriteStartArray();
                foreach(var item in obj.Days) {
                    writer.WriteValue(item);
                }
                writer.WriteEndArray();
            }
            if (obj.ScheduledShowers != null) {
                writer.WritePropertyName("shws");
                writer.WriteStartArray();
                foreach(var item in obj.ScheduledShowers) {
                    // A null shower entry is written as null so that the array keeps its length.
                    if (item == null) writer.WriteNull(); else Serialize_BrineNex_Common_Communications_Models_Velis_TimeProg_ScheduledShowersDTO(item, writer);
                }
                writer.WriteEndArray();
            }
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Velis.TimeProg.PackedWeeklyPlanDTO

        /// <summary>
        /// Reads only "plans". Any other key, such as the Remote plan's "allowedTemp", is skipped.
        /// </summary>
        public static BrineNex.Common.Communications.Models.Velis.TimeProg.PackedWeeklyPlanDTO Parse_BrineNex_Common_Communications_Models_Velis_TimeProg_PackedWeeklyPlanDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Velis.TimeProg.PackedWeeklyPlanDTO item = new BrineNex.Common.Communications.Models.Velis.TimeProg.PackedWeeklyPlanDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "plans":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) {
                                var temp2 = parser.ParseArray<BrineNex.Common.Communications.Models.Velis.TimeProg.PackedDailyPlanDTO>(reader);
                                item.DailyPlans = temp2;
                            }
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes the plans array when present. A plan with no DailyPlans becomes {}.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Velis_TimeProg_PackedWeeklyPlanDTO(BrineNex.Common.Communications.Models.Velis.TimeProg.PackedWeeklyPlanDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.DailyPlans != null) {
                writer.WritePropertyName("plans");
                writer.WriteStartArray();
                foreach(var item in obj.DailyPlans) {
                    if (item == null) writer.WriteNull(); else Serialize_BrineNex_Common_Communications_Models_Velis_TimeProg_PackedDailyPlanDTO(item, writer);
                }
                writer.WriteEndArray();
            }
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Velis.TimeProg.ScheduledShowersDTO

        /// <summary>
        /// Reads one scheduled shower: a time of day under "time", an int quantity under "qty" and
        /// a decimal temperature under "temp".
        /// </summary>
        public static BrineNex.Common.Communications.Models.Velis.TimeProg.ScheduledShowersDTO Parse_BrineNex_Common_Communications_Models_Velis_TimeProg_ScheduledShowersDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Velis.TimeProg.ScheduledShowersDTO item = new BrineNex.Common.Communications.Models.Velis.TimeProg.ScheduledShowersDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "time":
                            reader.Read();
                            tt = reader.TokenType;
                            // The time of day is parsed as a TimeSpan, the same type WriteValue
                            // writes out as a string.
                            if (tt != JsonToken.Null) item.TimeOfDay = parser.ParsePrimitive<TimeSpan>(reader);
                            break;
                        case "qty":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Quantity = parser.ParsePrimitive<int>(reader);
                            break;
                        case "temp":
                            var temp2 = reader.ReadAsDecimal();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Temperature = temp2.Value;
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes all three fields. For example, TimeOfDay 6 h 30 min, Quantity 2 and Temperature
        /// 40.5m give {"time":"06:30:00","qty":2,"temp":40.5}.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Velis_TimeProg_ScheduledShowersDTO(BrineNex.Common.Communications.Models.Velis.TimeProg.ScheduledShowersDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            writer.WritePropertyName("time");
            writer.WriteValue(obj.TimeOfDay);
            writer.WritePropertyName("qty");
            writer.WriteValue(obj.Quantity);
            writer.WritePropertyName("temp");
            writer.WriteValue(obj.Temperature);
            writer.WriteEndObject();
        }

        #endregion
        #region BrineNex.Common.Communications.Models.Velis.VelisPlantDTO

        /// <summary>
        /// Reads the plant description: notification flags, heat-pump and water-heater type data,
        /// gateway id, serial and name, the system and link enums, the UTC offset, the weather
        /// provider, the firmware version, guest control, the MQTT API version, an offline flag,
        /// and three nested objects under "loc", "consumptionsSettings" and "geofenceConfig".
        /// </summary>
        public static BrineNex.Common.Communications.Models.Velis.VelisPlantDTO Parse_BrineNex_Common_Communications_Models_Velis_VelisPlantDTO(JsonTextReader reader, IJsonParser parser) {
            BrineNex.Common.Communications.Models.Velis.VelisPlantDTO item = new BrineNex.Common.Communications.Models.Velis.VelisPlantDTO();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "notifyOnErrors":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.NotifyOnErrors = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "notifyOnReadyShowers":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.NotifyOnReadyShowers = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "notifyOnCondensateTankFull":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.NotifyOnCondensateTankFull = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "hpmpSys":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.IsHpSystem = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "wheType":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.WheType = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eWheTypeDTO>(reader);
                            break;
                        case "wheModelType":
                            reader.Read();
                            tt = reader.TokenType;
                            // The model type is a nullable int read by ParseNullablePrimitive. It
                            // stays empty for a null or missing key and is written back only when
                            // it has a value.
                            if (tt != JsonToken.Null) item.WheModelType = parser.ParseNullablePrimitive<int>(reader);
                            break;
                        case "gw":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.GatewayId = parser.ParsePrimitive<string>(reader);
                            break;
                        case "sn":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.GatewaySerial = parser.ParsePrimitive<string>(reader);
                            break;
                        case "name":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.Name = parser.ParsePrimitive<string>(reader);
                            break;
                        case "sys":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.SystemType = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eGwSystemTypeDTO>(reader);
                            break;
                        case "utcOft":
                            reader.Read();
                            tt = reader.TokenType;
                            // "utcOft" is an int stored unchanged in UtcOffset. This code fixes no
                            // unit for it.
                            if (tt != JsonToken.Null) item.UtcOffset = parser.ParsePrimitive<int>(reader);
                            break;
                        case "lnk":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.LinkType = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eGwLinkTypeDTO>(reader);
                            break;
                        case "weatherProvider":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.WeatherProvider = parser.ParsePrimitive<BrineNex.Common.Communications.Models.eWeatherProviderDTO>(reader);
                            break;
                        case "fwVer":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.GatewayFwVersion = parser.ParsePrimitive<string>(reader);
                            break;
                        case "tcByGuest":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.TeleControlledByGuest = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "mqttApiVersion":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.MqttApiVersion = parser.ParsePrimitive<int>(reader);
                            break;
                        case "isOffline48H":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.IsOffline48H = parser.ParsePrimitive<bool>(reader);
                            break;
                    }
                    switch (pname) {
                        case "loc":
                            reader.Read();
                            tt = reader.TokenType;
                            // The location is parsed as a nested object through the IJsonParser.
                            // The same LocationDTO keys apply inside it.
                            if (tt != JsonToken.Null) item.Location = parser.Parse<BrineNex.Common.Communications.Models.LocationDTO>(reader);
                            break;
                        case "consumptionsSettings":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.ConsumptionsSettings = parser.Parse<BrineNex.Common.Communications.Models.ConsumptionsSettingsDTO>(reader);
                            break;
                        case "geofenceConfig":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.GeofenceConfig = parser.Parse<BrineNex.Common.Communications.Models.GeofenceConfigDTO>(reader);
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Writes the enums, flags and ints always, the strings and nested objects only when
        /// non-null, and wheModelType only when it has a value. The nested objects are written in
        /// place, between the other keys.
        /// </summary>
        public static void Serialize_BrineNex_Common_Communications_Models_Velis_VelisPlantDTO(BrineNex.Common.Communications.Models.Velis.VelisPlantDTO obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            writer.WritePropertyName("notifyOnErrors");
            writer.WriteValue(obj.NotifyOnErrors);
            writer.WritePropertyName("notifyOnReadyShowers");
            writer.WriteValue(obj.NotifyOnReadyShowers);
            writer.WritePropertyName("notifyOnCondensateTankFull");
            writer.WriteValue(obj.NotifyOnCondensateTankFull);
            writer.WritePropertyName("hpmpSys");
            writer.WriteValue(obj.IsHpSystem);
            writer.WritePropertyName("wheType");
            writer.WriteValue(obj.WheType);
            // HasValue keeps an empty model type from being written as null.
            if(obj.WheModelType.HasValue) {
                writer.WritePropertyName("wheModelType");
                writer.WriteValue(obj.WheModelType.Value);
            }
            if (obj.GatewayId != null) {
                writer.WritePropertyName("gw");
                writer.WriteValue(obj.GatewayId);
            }
            if (obj.GatewaySerial != null) {
                writer.WritePropertyName("sn");
                writer.WriteValue(obj.GatewaySerial);
            }
            if (obj.Name != null) {
                writer.WritePropertyName("name");
                writer.WriteValue(obj.Name);
            }
            if (obj.Location != null) {
                writer.WritePropertyName("loc");
                // Written right after "name". The position is only cosmetic, since the parser
                // matches by key.
                Serialize_BrineNex_Common_Communications_Models_LocationDTO(obj.Location, writer);
            }
            writer.WritePropertyName("sys");
            writer.WriteValue(obj.SystemType);
            writer.WritePropertyName("utcOft");
            writer.WriteValue(obj.UtcOffset);
            writer.WritePropertyName("lnk");
            writer.WriteValue(obj.LinkType);
            writer.WritePropertyName("weatherProvider");
            writer.WriteValue(obj.WeatherProvider);
            if (obj.GatewayFwVersion != null) {
                writer.WritePropertyName("fwVer");
                writer.WriteValue(obj.GatewayFwVersion);
            }
            writer.WritePropertyName("tcByGuest");
            writer.WriteValue(obj.TeleControlledByGuest);
            if (obj.ConsumptionsSettings != null) {
                writer.WritePropertyName("consumptionsSettings");
                Serialize_BrineNex_Common_Communications_Models_ConsumptionsSettingsDTO(obj.ConsumptionsSettings, writer);
            }
            if (obj.GeofenceConfig != null) {
                writer.WritePropertyName("geofenceConfig");
                Serialize_BrineNex_Common_Communications_Models_GeofenceConfigDTO(obj.GeofenceConfig, writer);
            }
            writer.WritePropertyName("mqttApiVersion");
            writer.WriteValue(obj.MqttApiVersion);
            writer.WritePropertyName("isOffline48H");
            writer.WriteValue(obj.IsOffline48H);
            // Closes the plant object, and nothing follows it for this type.
            writer.WriteEndObject();
        }

        #endregion

    }
}
