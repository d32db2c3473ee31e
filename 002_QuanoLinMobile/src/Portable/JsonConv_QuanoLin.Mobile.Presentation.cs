/*
 * Converts the main activity's view state to and from JSON with the same reader loop and direct
 * writer as the other converters, registered by RegisterAll. The state is a RunOnce flag, a
 * CurrentPage int and an optional CurrentPageName.
 */
namespace QuanoLin.Mobile {
    using Newtonsoft.Json;
    using JsonGen;
    using QuanoLin.Mobile.Presentation.DroidViewStates;

    public static partial class JsonConvImpl {

        #region QuanoLin.Mobile.Presentation.DroidViewStates.MainActivityState

        /// <summary>
        /// A missing or null key leaves that field at its constructor value. Unknown keys are
        /// skipped.
        /// </summary>
        public static QuanoLin.Mobile.Presentation.DroidViewStates.MainActivityState Parse_QuanoLin_Mobile_Presentation_DroidViewStates_MainActivityState(JsonTextReader reader, IJsonParser parser) {
            QuanoLin.Mobile.Presentation.DroidViewStates.MainActivityState item = new QuanoLin.Mobile.Presentation.DroidViewStates.MainActivityState();
            while (reader.Read()) {
                var tt = reader.TokenType;
                if (tt == JsonToken.EndObject) break;
                if (reader.Value is string && tt == JsonToken.PropertyName) {
                    var pname = reader.Value.ToString();
                    switch (pname) {
                        case "RunOnce":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.RunOnce = parser.ParsePrimitive<bool>(reader);
                            break;
                        case "CurrentPage":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.CurrentPage = parser.ParsePrimitive<int>(reader);
                            break;
                        case "CurrentPageName":
                            reader.Read();
                            tt = reader.TokenType;
                            if (tt != JsonToken.Null) item.CurrentPageName = parser.ParsePrimitive<string>(reader);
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
        /// RunOnce and CurrentPage are always written, and CurrentPageName only when set. A state
        /// read back from this output therefore keeps a null name as its default.
        /// </summary>
        public static void Serialize_QuanoLin_Mobile_Presentation_DroidViewStates_MainActivityState(QuanoLin.Mobile.Presentation.DroidViewStates.MainActivityState obj, JsonTextWriter writer) {
            if (obj == null) return;
            writer.WriteStartObject();
            writer.WritePropertyName("RunOnce");
            writer.WriteValue(obj.RunOnce);
            writer.WritePropertyName("CurrentPage");
            writer.WriteValue(obj.CurrentPage);
            if (obj.CurrentPageName != null) {
                writer.WritePropertyName("CurrentPageName");
                writer.WriteValue(obj.CurrentPageName);
            }
            writer.WriteEndObject();
        }

        #endregion

    }
}
