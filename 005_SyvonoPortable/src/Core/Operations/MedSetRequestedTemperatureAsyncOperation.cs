/*
 * Applies a new requested temperature to the current gateway's stored plant data at once, then
 * sends it to the server. Before queuing, it snapshots the stored data, writes the new
 * temperature, clears eco and switches to Manual mode if eco was on, reruns the predictor and
 * saves. After queuing, it takes over the starting state of an earlier pending operation of the
 * same kind, drops that operation and queues a home-data sync. Undo restores the snapshot.
 */
using System.Linq;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class MedSetRequestedTemperatureAsyncOperation : AsyncOperationBase
    {
        private readonly decimal m_newTemp;

        private MedPlantData m_prevPlantData;

        private bool m_ecoWasActive;

        public readonly Injectable<IMedPlantDataProxy> PlantDataProxy = new Injectable<IMedPlantDataProxy>();

        public MedSetRequestedTemperatureAsyncOperation(AppStateSnapshot appState, decimal newTemp)
            : base(eOperationId.MedSetRequestedTemperature, appState)
        {
            m_newTemp = newTemp;
            AsyncOperationHelper.WithDefaultRunDelay(this);
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            // The snapshot is set only in OnBeforeEnqueue, so that hook must run before this
            // operation runs.
            Check.That<Assertion>().WithId("170619150637").IsNotNull(m_prevPlantData);

            var result = await PlantDataProxy._.SetRequestedTemperature(
                authToken: m_appState.AuthToken,
                gatewayId: m_appState.CurrentGatewayId,
                newTemperature: m_newTemp,
                oldTemperature: m_prevPlantData.RequestedTemperature,
                ecoActive: m_ecoWasActive,
                cancellationToken: m_cancellationTokenSource.Token);

            if (!result.Success)
            {
                return ResultInfo.Failure();
            }

            return ResultInfo.Success();
        }

        internal override void Undo()
        {
            Database.MedPlantData.AddOrUpdate(m_prevPlantData);
        }

        internal override void OnBeforeEnqueue()
        {
            var plantData = Database.MedPlantData.Get(m_appState.CurrentGatewayId);
            // Cloned before any edits so Undo and the old-temperature argument see the values from
            // before the change.
            m_prevPlantData = plantData.Clone();
            m_ecoWasActive = m_prevPlantData.EcoActive;
            if (m_ecoWasActive)
            {
                plantData.EcoActive = false;
                plantData.Mode = eMedPlantMode.Manual;
            }

            plantData.RequestedTemperature = m_newTemp;
            MedPredictor.Predict(plantData);
            Database.MedPlantData.AddOrUpdate(plantData);
        }

        internal override void OnAfterEnqueue()
        {
            // Queued syncs are cleared here and a new one is queued at the end, after this change.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.MedSynchronizeHomeData);

            var others = OperationQueue.PendingOperationsWhere(op =>
                op.IsTrackable == true &&
                op.TargetGateway == TargetGateway &&
                op.Id == Id &&
                op != this);

            var last = (MedSetRequestedTemperatureAsyncOperation)others.LastOrDefault();
            if (last != null)
            {
                // Example: eco is on and the temperature goes 20 to 21, then 21 to 22. The second
                // snapshot holds 21 with eco off. Copying from the first gives 20 with eco on.
                m_ecoWasActive = last.m_ecoWasActive;
                m_prevPlantData.RequestedTemperature = last.m_prevPlantData.RequestedTemperature;
                if (m_ecoWasActive)
                {
                    m_prevPlantData.EcoActive = last.m_prevPlantData.EcoActive;
                    m_prevPlantData.Mode = last.m_prevPlantData.Mode;
                }

                // This operation now carries its predecessor's starting state, so the predecessor
                // is dropped.
                OperationQueue.RemoveWhere(op => op == last);
            }

            OperationQueue.Enqueue(new MedSynchronizeHomeDataAsyncOperation(m_appState));
        }
    }
}
