/*
 * Base for operations that change a plant's mode with an immediate local update. OnBeforeEnqueue
 * saves a clone of the current data, writes the new mode into the local database and reruns
 * prediction. _DoRunAsync then sends the change with the saved old mode, and Undo writes the saved
 * data back. OnBeforeEnqueue must run before _DoRunAsync, which asserts the saved data exists.
 */
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public abstract class MedSetModeAsyncOperationBase : AsyncOperationBase
    {
        private readonly eMedPlantMode m_newMode;

        private MedPlantData m_prevPlantData;

        public readonly Injectable<IMedPlantDataProxy> PlantDataProxy = new Injectable<IMedPlantDataProxy>();

        protected MedSetModeAsyncOperationBase(AppStateSnapshot appState, eMedPlantMode newMode)
            : base(_ToOperationId(newMode), appState)
        {
            m_newMode = newMode;
        }

        /// <summary>
        /// Only Manual and Program map to operation ids, so constructing with any other mode
        /// throws.
        /// </summary>
        private static eOperationId _ToOperationId(eMedPlantMode newMode)
        {
            switch (newMode)
            {
                case eMedPlantMode.Manual:
                    return eOperationId.MedSetManualMode;
                case eMedPlantMode.Program:
                    return eOperationId.MedSetProgramMode;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(newMode));
            }
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            // Fails if OnBeforeEnqueue never ran, since that is what sets the saved data.
            Check.That<Assertion>().WithId("170711081746").IsNotNull(m_prevPlantData);

            var result = await PlantDataProxy._.SetPlantMode(
                authToken: m_appState.AuthToken,
                gatewayId: m_appState.CurrentGatewayId,
                newMode: m_newMode,
                oldMode: m_prevPlantData.Mode,
                cancellationToken: m_cancellationTokenSource.Token);

            if (!result.Success)
            {
                return ResultInfo.Failure();
            }

            return ResultInfo.Success();
        }

        internal override void OnBeforeEnqueue()
        {
            var plantData = Database.MedPlantData.Get(m_appState.CurrentGatewayId);
            // The clone is taken before the fields below change, so Undo can restore the earlier
            // values.
            m_prevPlantData = plantData.Clone();

            // Eco is cleared first because Predict returns early on eco and would not recompute
            // for the new mode.
            plantData.EcoActive = false;
            plantData.Mode = m_newMode;
            MedPredictor.Predict(plantData);
            Database.MedPlantData.AddOrUpdate(plantData);
        }

        internal override void OnAfterEnqueue()
        {
            // Pending sync operations are removed before a new one is added, so only one sync
            // follows the mode change.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.MedSynchronizeHomeData);
            OperationQueue.Enqueue(new MedSynchronizeHomeDataAsyncOperation(m_appState));
        }

        internal override void Undo()
        {
            Database.MedPlantData.AddOrUpdate(m_prevPlantData);
        }
    }
}
