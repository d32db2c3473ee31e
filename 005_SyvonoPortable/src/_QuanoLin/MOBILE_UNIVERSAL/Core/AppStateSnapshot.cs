/*
 * Freezes values from one moment in the app: the gateway id and wheType taken from the plant
 * environment, plus the auth token, options and demo flag passed in. Every field is readonly, so a
 * snapshot stays fixed while a caller works with it.
 */
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Entities;
using UtilsLite;

namespace QuanoLin.Mobile.Core
{
    public class AppStateSnapshot
    {
        private readonly string m_currentGatewayId;
        private readonly AuthToken m_authToken;
        private readonly eWheType m_wheType = EnumHelper<eWheType>.Invalid;
        private readonly IAppOptions m_appOptions;
        private readonly bool m_demoMode;

        public AppStateSnapshot(PlantEnvironment plantEnvironment, AuthToken authToken, IAppOptions appOptions, bool demoMode)
        {
            // Without a plant environment the gateway id stays null and the type keeps its Invalid
            // default.
            if (plantEnvironment != null)
            {
                m_currentGatewayId = plantEnvironment.CurrentGatewayId;
                m_wheType = plantEnvironment.WheType;
            }
            m_authToken = authToken;
            m_appOptions = appOptions;
            m_demoMode = demoMode;
        }

        public IAppOptions AppOptions => m_appOptions;
        public string CurrentGatewayId => m_currentGatewayId;
        public AuthToken AuthToken => m_authToken;
        public eWheType WheType => m_wheType;
        public bool DemoMode => m_demoMode;
    }
}
