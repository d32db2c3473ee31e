/*
 * Checks three parts of the device bridge through round trips. The AES provider must decrypt what
 * it encrypted. The secure store must keep, and migrate once, a per-app crypto password. The WiFi
 * configuration parser must read or refuse a gateway's XML answer. The static constructor
 * registers the store for the shared container, while the store tests build their own instances on
 * fresh app ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

using JsonGen;
using QuanoLin.Mobile;
using QuanoLin.Mobile.Bridge.Cryptography;
using QuanoLin.Mobile.Bridge.WiFiConfiguration;
using QuanoLin.Mobile.Entities.Cryptography;
using UtilsLite;
using UtilsLite.Collections;
using Xamarin.Auth;
using Xunit;

namespace QuanoLin.Tests
{
    /// <summary>
    /// Part 003, the bridge: the AES crypto provider, the secure store of its password (on the stand-ins of
    /// Xamarin.Essentials' SecureStorage and Xamarin.Auth's AccountStore), the parser of the gateway's WiFi configuration.
    /// </summary>
    public class BridgeTests
    {
        static BridgeTests()
        {
            // As MyApplication registers it; each test uses its own app id, so no test sees another's accounts.
            TestContainer.Container.Register<ISecureStore, SecureStore>(_ => new SecureStore(_NewAppId(), isAndroid: true), eReuse.PerApp);
        }

        private static string _NewAppId()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call yields a new id
            // under one common prefix.
            return "bridge-tests-" + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void The_AES_provider_decrypts_what_it_encrypted()
        {
            var plain = Encoding.UTF8.GetBytes("user@example.com:secret");

            // Encryption and decryption run on two separate instances, so the test also requires
            // that the key is not tied to one provider object.
            var encrypted = new AesCryptoProvider().Encrypt(plain);
            var decrypted = new AesCryptoProvider().Decrypt(encrypted);

            // The ciphertext must differ from the plain bytes, which rules out a provider that
            // returns its input unchanged.
            Assert.NotEqual(plain, encrypted);
            Assert.Equal(plain, decrypted);
        }

        [Fact]
        public void The_secure_store_keeps_the_password_it_made_for_its_app()
        {
            var appId = _NewAppId();

            var password = new SecureStore(appId, isAndroid: true).CryptoPassword();

            Assert.False(string.IsNullOrWhiteSpace(password));
            // A second store on the same app id must return the same password, so the password
            // outlives the object that made it; a store on another app id must get a different
            // one.
            Assert.Equal(password, new SecureStore(appId, isAndroid: true).CryptoPassword());
            Assert.NotEqual(password, new SecureStore(_NewAppId(), isAndroid: true).CryptoPassword());
        }

        [Fact]
        public void The_secure_store_migrates_the_password_of_the_legacy_account_store_once()
        {
            var appId = _NewAppId();
            var legacyAccount = new Account("_", new Dictionary<string, string> { { "CryptoPassword", "legacy-password" } });
            // The legacy password is saved under the app id before any SecureStore exists, giving
            // MigrateIfNeeded a legacy account to read.
            AccountStore.Create().Save(legacyAccount, appId);

            var store = new SecureStore(appId, isAndroid: true);
            store.MigrateIfNeeded();

            Assert.Equal("legacy-password", store.CryptoPassword());

            // The legacy value changes and a new store migrates again, yet the first password must
            // remain: a second migration does not copy over the one already moved.
            legacyAccount.Properties["CryptoPassword"] = "changed-later";
            AccountStore.Create().Save(legacyAccount, appId);
            var again = new SecureStore(appId, isAndroid: true);
            again.MigrateIfNeeded();

            Assert.Equal("legacy-password", again.CryptoPassword());
        }
    

        private static MemoryStream _Answer(string xml)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(xml));
        }

        [Fact]
        public void The_WiFi_config_parser_reads_the_gateway_answer()
        {
            var answer = _Answer(
                "<apconfig>" +
                "<param id=\"PWD\"><value>secret</value></param>" +
                "<param id=\"GTW_Serial\"><value>GW0001</value></param>" +
                "<param id=\"GTW_MAC\"><value>a4:5e:60:c1:22:7b</value></param>" +
                "<param id=\"Rssi\"><value>-40</value><value>-71</value></param>" +
                "<param id=\"Unknown\"><value>ignored</value></param>" +
                "</apconfig>");

            // Only the four known ids are mapped: the Unknown param is dropped, and the two Rssi
            // values become doubles in document order.
            var config = new WiFiConfigParser().TryParse(answer);

            Assert.Equal("secret", config.Password);
            Assert.Equal("GW0001", config.GatewaySerial);
            Assert.Equal("a4:5e:60:c1:22:7b", config.GatewayMacAddress);
            Assert.Equal(new[] { -40.0, -71.0 }, config.RssiList);
        }

        [Fact]
        public void The_WiFi_config_parser_refuses_an_answer_that_is_not_a_configuration()
        {
            var parser = new WiFiConfigParser();

            Assert.Null(parser.TryParse(_Answer("<html><body>Not found</body></html>")));
            // A root other than apconfig, or a param without an id attribute, makes TryParse
            // return null rather than a partial configuration.
            Assert.Null(parser.TryParse(_Answer("<apconfig><param><value>no id</value></param></apconfig>")));
        }
    }
}
