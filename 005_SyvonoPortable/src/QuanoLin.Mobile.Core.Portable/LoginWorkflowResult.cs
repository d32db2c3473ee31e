/*
 * Holds the outcome of a login workflow as a result code, a failure reason and optional gateway
 * identifiers, and can only be built through its static factories. The private constructor sets
 * the failure reason, and the factories that receive a plant then copy its gateway id and serial
 * through _WithPlant. That method returns the same instance, so it can be chained onto the
 * constructor call.
 */
namespace QuanoLin.Mobile.Core {
    using Communications;
    using Entities;
    using BrineNex.Common.Communications;
    using UtilsLite.Extensions;

    public class LoginWorkflowResult {

        private LoginWorkflowResult(eLoginWorkflowResult result, string failureReason) {
            m_result = result;
            // For example, Success always gets an empty reason, while ServerError given a null
            // reason gets an empty string instead of null.
            if (result == eLoginWorkflowResult.Success || result == eLoginWorkflowResult.MultiPlant || result == eLoginWorkflowResult.NoPlants) {
                FailureReason = string.Empty;
            } else {
                FailureReason = failureReason.EmptyIfNull();
            }
        }

        public eLoginWorkflowResult Result {
            get { return m_result; }
        }
        public string FailureReason { get; }
        public string GatewaySerial {
            get { return m_gatewaySerial; } }
        public string GatewayId {
            get { return m_gatewayId; }
        }


        public static LoginWorkflowResult AppRequiresUpgrade() {
            return new LoginWorkflowResult(eLoginWorkflowResult.AppRequiresUpgrade, string.Empty);
        }
        public static LoginWorkflowResult AuthFailed() {
            return new LoginWorkflowResult(eLoginWorkflowResult.AuthFailed, string.Empty);
        }
        public static LoginWorkflowResult MultiPlant() {
            return new LoginWorkflowResult(eLoginWorkflowResult.MultiPlant, string.Empty);
        }
        public static LoginWorkflowResult NoPlants() {
            return new LoginWorkflowResult(eLoginWorkflowResult.NoPlants, string.Empty);
        }
        /// <summary>
        /// ServerError keeps the caller's reason and accepts a null default plant, in which case
        /// both gateway fields stay null.
        /// </summary>
        public static LoginWorkflowResult ServerError(Plant defaultPlant, string failureReason) {
            return new LoginWorkflowResult(eLoginWorkflowResult.ServerError, failureReason)
                ._WithPlant(defaultPlant);
        }
        public static LoginWorkflowResult Success(Plant plant) {
            return new LoginWorkflowResult(eLoginWorkflowResult.Success, string.Empty)
                ._WithPlant(plant);
        }

        public static LoginWorkflowResult MissingPlant() {
            return new LoginWorkflowResult(eLoginWorkflowResult.MissingPlant,string.Empty);
        }

        private LoginWorkflowResult _WithPlant(Plant plant) {
            // The null-conditional access leaves both fields null when no plant is given, instead
            // of throwing.
            m_gatewayId = plant?.GatewayId;
            m_gatewaySerial = plant?.GatewaySerial;
            return this;
        }

        public static LoginWorkflowResult GatewayOffline(Plant plant) {
            // The plant must not be null here, because IsOffline48H is read directly; its value
            // chooses between the two offline codes.
            return new LoginWorkflowResult(plant.IsOffline48H? eLoginWorkflowResult.GatewayOffline48H : eLoginWorkflowResult.GatewayOffline,string.Empty)
                ._WithPlant(plant);
        }

        private readonly eLoginWorkflowResult m_result;
        private string m_gatewaySerial;
        private string m_gatewayId;
    }
}
