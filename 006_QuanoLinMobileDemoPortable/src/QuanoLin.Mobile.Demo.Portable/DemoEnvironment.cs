using System;
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Mobile.Core;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Demo {
    public class DemoEnvironment : IDemoEnvironment {
        #region Set operations

        /// <summary>The valid demo users</summary>
        public IEnumerable<string> DemoUsers {
            get {
                yield return "demo";

                yield return "xxx@demo.com";

                yield return k_errorUser;

                yield return k_registerProductUser;
            }
        }

        /// <summary>True if the specified user is demo user</summary>
        public bool IsDemoUser(string usr) {
            if (usr.EmptyIfNull().ToLower().EndsWith("@demo.com")) return true;

            usr = (usr ?? string.Empty).ToLower();
            return DemoUsers.Any(x => x == usr);
        }

        /// <summary>True if the specified user is error demo user</summary>
        public bool IsErrorUser(string usr) {
            usr = (usr ?? string.Empty).ToLower();
            return usr == k_errorUser;
        }

        /// <summary>True if the specified user is user for product registration</summary>
        public bool IsRegisterProductUser(string usr) {
            usr = (usr ?? string.Empty).ToLower();
            return usr == k_registerProductUser;
        }

        private const string k_errorUser = "err@demo.com";
        private const string k_registerProductUser = "reg@demo.com";

        #endregion
        #region Properties

        /// <summary>A demo gateway id associated to any demo user</summary>
        public string GatewayId { get { return "DEMO1"; } }
        /// <summary>A demo gateway id associated to any demo user. Separated from <see cref="GatewayId"/> for showcasing of separate gateways per account</summary>
        public string GatewayId2 { get { return "DEMO2"; } }
        /// <summary>A demo gateway id associated to any demo user. Separated from <see cref="GatewayId"/> for showcasing of separate gateways per account</summary>
        public string GatewayId3 { get { return "DEMO3"; } }
        /// <summary>A demo gateway id associated to any demo user. Separated from <see cref="GatewayId"/> for showcasing of separate gateways per account</summary>
        public string GatewayId4 { get { return "DEMO4"; } }
        /// <summary>A demo gateway id associated to any demo user. Separated from <see cref="GatewayId"/> for showcasing of separate gateways per account</summary>
        public string GatewayId5 { get { return "DEMO5"; } }
        /// <summary>A demo gateway id associated to any demo user. Separated from <see cref="GatewayId"/> for showcasing of separate gateways per account</summary>
        public string GatewayId6 { get { return "DEMO6"; } }
        /// <summary>A demo gateway id associated to any demo user. Separated from <see cref="GatewayId"/> for showcasing of separate gateways per account</summary>
        public string GatewayId7 { get { return "DEMO7"; } }
        /// <summary>A demo gateway id associated to any demo user. Separated from <see cref="GatewayId"/> for showcasing of separate gateways per account</summary>
        public string GatewayId8 { get { return "DEMO8"; } }

        /// <summary>The expected gateway's serial</summary>
        public string GatewaySerial { get { return "SN-" + GatewayId; } }
        /// <summary>The expected gateway's serial</summary>
        public string GatewaySerial2 { get { return "SN-" + GatewayId2; } }
        /// <summary>The expected gateway's serial</summary>
        public string GatewaySerial3 { get { return "SN-" + GatewayId3; } }
        /// <summary>The expected gateway's serial</summary>
        public string GatewaySerial4 { get { return "SN-" + GatewayId4; } }
        /// <summary>The expected gateway's serial</summary>
        public string GatewaySerial5 { get { return "SN-" + GatewayId5; } }
        /// <summary>The expected gateway's serial</summary>
        public string GatewaySerial6 { get { return "SN-" + GatewayId6; } }
        /// <summary>The expected gateway's serial</summary>
        public string GatewaySerial7 { get { return "SN-" + GatewayId7; } }
        /// <summary>The expected gateway's serial</summary>
        public string GatewaySerial8 { get { return "SN-" + GatewayId8; } }

        /// <summary>Proxy response delay for this demo</summary>
        internal const int ProxyDelay = 500;

        #endregion
    }
}
