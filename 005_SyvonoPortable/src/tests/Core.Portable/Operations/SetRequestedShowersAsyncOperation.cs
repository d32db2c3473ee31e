/*
 * Records a new requested shower count for the current gateway's plant. Before queuing, it
 * snapshots the stored plant data, applies the count with eco turned off, reruns the prediction
 * and saves the result locally. When run, it sends the new and previous counts through the proxy.
 * After queuing, it swaps any pending home-data sync for a new one, and Undo writes the snapshot
 * back.
 */
namespace QuanoLin.Mobile.Core.Operations
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using BrineNex.Common.Communications;
    using BrineNex.Common.Communications.Protocol;
    using QuanoLin.Mobile.Communications.Proxies;
    using QuanoLin.Mobile.Entities;
    using UtilsLite;
    using UtilsLite.Diagnostics;
    using UtilsLite.Extensions;
    using UtilsLite.Patterns;

    public class SetRequestedShowersAsyncOperation : AsyncOperationBase
    {
        public readonly Injectable<IPlantDataProxy> PlantDataProxy = new Injectable<IPlantDataProxy>();
        readonly int m_showers;

        public SetRequestedShowersAsyncOperation(IList<object> args)
            : base(eOperationId.SetRequestedShowers, args.OfType<AppStateSnapshot>().FirstOrDefault())
        {
            // First() throws if args holds no int; the first int found is the shower count.
            m_showers = args.OfType<int>().First();
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            // m_prevPlantData is set only in OnBeforeEnqueue, so that step must run before this
            // one.
            Check.That<Assertion>().WithId("150903114621").IsNotNull(m_prevPlantData);

            var cancellationToken = m_cancellationTokenSource.Token;
            var prevShowers = m_prevPlantData.RequestedShowers;
            var result = await PlantDataProxy._.SetRequestedShowers(m_appState.AuthToken, m_appState.CurrentGatewayId, m_showers, prevShowers, cancellationToken);

            if (!result.Success)
            {
                return ResultInfo.Failure();
            }

            return ResultInfo.Success();
        }

        internal override void Undo()
        {
            Database.PlantData.AddOrUpdate(m_prevPlantData);
        }

        internal override void OnBeforeEnqueue()
        {
            var plantData = Database.PlantData.Get(m_appState.CurrentGatewayId);

            // Taken before the edits below, so Undo can restore the values from before the
            // request.
            m_prevPlantData = plantData.Clone();

            plantData.RequestedShowers = m_showers;
            plantData.EcoActive = false;
            // EcoActive is cleared first because Predict returns early while eco is active.
            Predictor.Predict(plantData);

            Database.PlantData.AddOrUpdate(plantData);
        }

        internal override void OnAfterEnqueue()
        {
            // Removing pending syncs first leaves only one SynchronizeHomeData operation in the
            // queue.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.SynchronizeHomeData);
            OperationQueue.Enqueue(new SynchronizeHomeDataAsyncOperation(m_appState));
        }

        public override string ToString()
        {
            return m_id.ToString() + " ({0} showers)".FormatMe(m_showers);
        }

        PlantData m_prevPlantData;
    }
}
