/*
 * Converts SecureStoreAccount and its nested Props to and from JSON in the same style as the model
 * converters, and RegisterAll registers both pairs. An account reads and writes as
 * {"Username":...,"Properties":{"CryptoPassword":...,"DeviceUuid":...}}. Properties is parsed
 * through the IJsonParser and serialized by a direct call. Null strings and a null Properties
 * object are left out on output and keep their defaults on input.
 */
namespace QuanoLin.Mobile {
    using Newtonsoft.Json;
    using JsonGen;
    using QuanoLin.Mobile.Entities.Cryptography;

    public static partial class JsonConvImpl {

        #region QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount

        /// <summary>
        /// The key is "Username" while the property is UserName. The switch is case-sensitive, so a
        /// JSON key "UserName" would be skipped.
        /// </summary>
        public static QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount Parse_QuanoLin_Mobile_Entities_Cryptography_SecureStoreAccount(JsonTextReader reader, IJsonParser parser) {
            QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount item = new QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "Username":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.UserName = parser.ParsePrimitive<string>(reader);
                            break;
                    }
                    switch (pname) {
                        case "Properties":
                            reader.Read();
                            tt = reader.TokenType;
                            // The nested Props object is read starting on its StartObject, and the
                            // reader is back at this level when it returns.
                            if (tt != JsonToken.Null) item.Properties = parser.Parse<QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount.Props>(reader);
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
        /// Writes Properties only when non-null, because the Props serializer writes nothing for
        /// null.
        /// </summary>
        public static void Serialize_QuanoLin_Mobile_Entities_Cryptography_SecureStoreAccount(QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.UserName != null) {
                writer.WritePropertyName("Username");
                writer.WriteValue(obj.UserName);
            }
            if (obj.Properties != null) {
                writer.WritePropertyName("Properties");
                Serialize_QuanoLin_Mobile_Entities_Cryptography_SecureStoreAccount_Props(obj.Properties, writer);
            }
            writer.WriteEndObject();
        }

        #endregion
        #region QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount.Props

        /// <summary>
        /// Reads the two Props strings. CryptoPassword is stored exactly as found in the JSON, and
        /// nothing in this method transforms it.
        /// </summary>
        public static QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount.Props Parse_QuanoLin_Mobile_Entities_Cryptography_SecureStoreAccount_Props(JsonTextReader reader, IJsonParser parser) {
            QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount.Props item = new QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount.Props();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "CryptoPassword":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.CryptoPassword = parser.ParsePrimitive<string>(reader);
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
        /// Each string is written only when non-null, so a Props with both null becomes {}.
        /// </summary>
        public static void Serialize_QuanoLin_Mobile_Entities_Cryptography_SecureStoreAccount_Props(QuanoLin.Mobile.Entities.Cryptography.SecureStoreAccount.Props obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            if (obj.CryptoPassword != null) {
                writer.WritePropertyName("CryptoPassword");
                writer.WriteValue(obj.CryptoPassword);
            }
            if (obj.DeviceUuid != null) {
                writer.WritePropertyName("DeviceUuid");
                writer.WriteValue(obj.DeviceUuid);
            }
            writer.WriteEndObject();
        }

        #endregion

    }
}
