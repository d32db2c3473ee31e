/*
 * Base for operations that switch the plant to one mode. OnBeforeEnqueue keeps a clone of the
 * stored plant data for Undo and records the previous mode unless one was supplied. It then saves
 * the new mode, with fields recomputed by SePredictor, so the local store shows the change at
 * once. OnAfterEnqueue replaces any queued home-data sync with a new one. _DoRunAsync sends the
 * new and previous modes through the proxy. It asserts that OnBeforeEnqueue has already run.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public abstract class SeSetModeAsyncOperationBase : AsyncOperationBase
    {
        #region Fields

        private readonly eSePlantMode m_newMode;

        /// <summary>
        /// Starts as the Invalid sentinel so that OnBeforeEnqueue can tell whether the constructor
        /// received a previous mode.
        /// </summary>
        private eSePlantMode m_prevMode = EnumHelper<eSePlantMode>.Invalid;
        protected SePlantData m_prevPlantData;

        #endregion

        #region Exported properties

        public readonly Injectable<ISePlantDataProxy> PlantDataProxy = new Injectable<ISePlantDataProxy>();

        public eSePlantMode PreviousMode { get { return m_prevMode; } }

        #endregion

        #region Constructors

        protected SeSetModeAsyncOperationBase(AppStateSnapshot appState, eSePlantMode newMode)
            : base(_ToOperationId(newMode), appState)
        {
            m_newMode = newMode;
        }

        protected SeSetModeAsyncOperationBase(AppStateSnapshot appState, eSePlantMode newMode, eSePlantMode prevMode)
            : base(_ToOperationId(newMode), appState)
        {
            m_newMode = newMode;
            m_prevMode = prevMode;
        }

        /// <summary>
        /// Maps the target mode to its operation id; only the five listed modes are accepted, so,
        /// for example, DailyProgAutoOcho throws ArgumentOutOfRangeException while the constructor
        /// runs.
        /// </summary>
        private static eOperationId _ToOperationId(eSePlantMode newMode)
        {
            switch (newMode)
            {
                case eSePlantMode.Imemory:
                    return eOperationId.SeSetImemoryMode;
                case eSePlantMode.Green:
                    return eOperationId.SeSetGreenMode;
                case eSePlantMode.DailyProgManOcho:
                    return eOperationId.SeSetProgramMode;
                case eSePlantMode.BoostTemporary:
                    return eOperationId.SeSetBoostTemporaryMode;
                case eSePlantMode.BoostPermanent:
                    return eOperationId.SeSetBoostPermanentMode;
                default:
                    throw new ArgumentOutOfRangeException("newMode");
            }
        }

        #endregion

        #region Methods implementation of AsyncOperationBase

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
		{
            Check.That<Assertion>()
		        .WithId("170619122627")
            .IsNotNull(m_prevPlantData);

			var response = await PlantDataProxy._.SetPlantMode(
				m_appState.AuthToken,
				m_appState.CurrentGatewayId,
				m_newMode, m_prevMode,
                m_cancellationTokenSource.Token);

			return response.Success ? ResultInfo.Success() : ResultInfo.Failure();
        }

        internal override void OnBeforeEnqueue()
        {
            var plantData = Database.SePlantData.Get(m_appState.CurrentGatewayId);
            // The clone is taken before the in-place edits below; plantData itself is changed and
            // saved, and Undo writes this copy back.
            m_prevPlantData = plantData.Clone();

            if (m_prevMode.IsInvalid())
            {
                m_prevMode = plantData.Mode;
            }

            plantData.Mode = m_newMode;
            SePredictor.Predict(plantData);
            Database.SePlantData.AddOrUpdate(plantData);
        }

        internal override void OnAfterEnqueue()
        {
            // Removing queued syncs before enqueuing a new one leaves a single pending sync,
            // created after the predicted state was saved.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.SeSynchronizeHomeData);
            OperationQueue.Enqueue(new SeSynchronizeHomeDataAsyncOperation(m_appState));
        }

        internal override void Undo()
        {
            Database.SePlantData.AddOrUpdate(m_prevPlantData);
        }

        #endregion
    }
}
