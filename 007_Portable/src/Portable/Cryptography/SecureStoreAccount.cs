/*
 * Serializable account record that holds a user name and a crypto password plus device UUID pair,
 * convertible to and from a string dictionary.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Entities.Cryptography
{
    [DataContract]
    public class SecureStoreAccount
    {
        [DataMember(Name = "Username")]
        public string UserName { get; set; }

        [DataMember(Name = "Properties")]
        public Props Properties { get; set; }

        [DataContract]
        public class Props
        {
            [DataMember(Name = "CryptoPassword")]
            public string CryptoPassword { get; set; }

            [DataMember(Name = "DeviceUuid")]
            public string DeviceUuid { get; set; }

            /// <summary>
            /// Returns null for a null dictionary. Otherwise each missing key falls back to an
            /// empty string through the supplied lambda.
            /// </summary>
            public static Props FromDictionary(IDictionary<string, string> properties)
            {
                if (properties == null)
                    return null;

                return new Props
                {
                    CryptoPassword = properties.GetValueOrDefault("CryptoPassword", () => string.Empty),
                    DeviceUuid = properties.GetValueOrDefault("DeviceUuid", () => string.Empty)
                };
            }
        }

        /// <summary>
        /// Builds the dictionary that FromDictionary reads back: the nameof keys are CryptoPassword
        /// and DeviceUuid, so a round trip keeps both values. A null Properties gives an empty
        /// dictionary, not null.
        /// </summary>
        public IDictionary<string, string> PropertyMap()
        {
            var props = new Dictionary<string, string>(2);
            if (Properties != null)
            {
                props.Add(nameof(Properties.CryptoPassword), Properties.CryptoPassword);
                props.Add(nameof(Properties.DeviceUuid), Properties.DeviceUuid);
            }
            return props;
        }
    }
}
