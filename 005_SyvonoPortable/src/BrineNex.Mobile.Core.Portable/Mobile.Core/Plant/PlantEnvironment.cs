/*
 * Takes a snapshot of a plant's gateway id and WheType once, at construction, and exposes both as
 * read-only values.
 */
namespace QuanoLin.Mobile.Core {
    using QuanoLin.Mobile.Entities;
    using UtilsLite.Diagnostics;


    public class PlantEnvironment {

        public PlantEnvironment(Plant plant) {
            Check.That<PreCondition>()
                .WithId("160418114252")
                .IsNotNull(plant);
            // The plant is checked for null and validated before its values are copied, so later
            // changes to it are not seen here.
            plant.Validate();
            m_currentGatewayId = plant.GatewayId;
            m_wheType = plant.WheType;
        }

        public string CurrentGatewayId {
            get { return m_currentGatewayId;} }

        public eWheType WheType {
            get { return m_wheType; }
        }

        private readonly string m_currentGatewayId;
        private readonly eWheType m_wheType;
    }
}
