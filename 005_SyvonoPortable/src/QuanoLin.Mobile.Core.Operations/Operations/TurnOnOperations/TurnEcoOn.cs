/*
 * Turns the eco function on for the current gateway's plant. Before queuing, the stored plant data
 * is set to eco active and run through the predictor; the server call is made when the operation
 * runs, and Undo writes the earlier snapshot back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class TurnEcoOnAsyncOperation : AsyncOperationBase
    {
        private PlantData m_prevPlantData;

        public readonly Injectable<IPlantDataProxy> PlantDataProxy = new Injectable<IPlantDataProxy>();

        /// <summary>
        /// The app state is the first AppStateSnapshot found in args, or null if args holds none.
        /// </summary>
        public TurnEcoOnAsyncOperation(IEnumerable<object> args)
            : base(eOperationId.TurnEcoOn, args.OfType<AppStateSnapshot>().FirstOrDefault())
        {

        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            var token  = m_cancellationTokenSource.Token;

            var result = await PlantDataProxy.@_.SwitchEco(m_appState.AuthToken, m_appState.CurrentGatewayId, true, token);
            // The failure carries no reason here; the status code is not mapped.
            if (!result.Success)
            {
                return ResultInfo.Failure();
            }

            return ResultInfo.Success();
        }

        internal override void OnBeforeEnqueue()
        {
            var pd = Database.PlantData.Get(m_appState.CurrentGatewayId);
            m_prevPlantData = pd.Clone();

            pd.EcoActive = true;
            Predictor.Predict(pd);
            Database.PlantData.AddOrUpdate(pd);
        }

        internal override void OnAfterEnqueue()
        {
            // All pending home data syncs are dropped, and one new sync is added at the end of the
            // queue.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.SynchronizeHomeData);
            OperationQueue.Enqueue(new SynchronizeHomeDataAsyncOperation(m_appState));
        }

        internal override void Undo()
        {
            Database.PlantData.AddOrUpdate(m_prevPlantData);
        }
    }
}
