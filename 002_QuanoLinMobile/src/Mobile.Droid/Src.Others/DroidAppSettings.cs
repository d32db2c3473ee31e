/*
 * Android settings that pass the app id to the shared AppSettings base and report which eWheType
 * values this platform supports.
 */
using System.Collections.Generic;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Entities;

// ReSharper disable once CheckNamespace
namespace QuanoLin.Mobile.Configuration
{
    public class DroidAppSettings : AppSettings
    {
        #region · Construction ·
        public DroidAppSettings(string appId) : base(appId)
        {
        }
        #endregion

        #region · AppSettings Overrides ·
        /// <summary>
        /// An iterator: each enumeration yields the same six values in this order, and nothing is
        /// stored between enumerations.
        /// </summary>
        public override IEnumerable<eWheType> SupportedWheTypes
        {
            get
            {
                yield return eWheType.WiFi;
                yield return eWheType.Http;
                yield return eWheType.Modbus;
                yield return eWheType.Demo;
                yield return eWheType.SigFox;
                yield return eWheType.Mqtt;
            }
        }
        #endregion
    }
}
