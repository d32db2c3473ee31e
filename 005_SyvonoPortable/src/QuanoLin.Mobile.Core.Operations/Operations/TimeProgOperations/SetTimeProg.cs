/*
 * Stores a new weekly time program for the current gateway, first in the local database and then
 * on the server. Before the operation is queued, OnBeforeEnqueue saves the old weekly plan and a
 * plant data snapshot for the appliance type, and writes the new plan. If the plant was in a
 * weekly or daily programmed mode, it also switches the local mode to weekly programming and
 * reruns the predictor. _DoRunAsync then uploads the packed plan and, when the snapshot shows
 * daily programming, sends a mode change. OnAfterEnqueue queues fresh synchronizations, and Undo
 * writes the snapshots back.
 */
using System;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models.Velis.TimeProg;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Core.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SetTimeProgAsyncOperation : AsyncOperationBase
    {
        /// <summary>
        /// The plan to send; it holds the result of Clone from the constructor, not the caller's
        /// instance.
        /// </summary>
        private readonly WeeklyPlan        m_weeklyPlan;

        /// <summary>
        /// The stored plan as it was before OnBeforeEnqueue replaced it, or null if there was none;
        /// Undo writes it back.
        /// </summary>
        private          WeeklyPlan        m_prevWeeklyPlan;
        /// <summary>
        /// OnBeforeEnqueue sets only the snapshot matching m_appState.WheType, and the other two
        /// stay null. Velis uses m_prevPlantData, Se uses m_prevSePlantData, and Med, Se200 and
        /// Velis200 use m_prevMedPlantData.
        /// </summary>
        private          PlantData         m_prevPlantData;
        private          SePlantData       m_prevSePlantData;
        private          MedPlantData      m_prevMedPlantData;

        public readonly Injectable<IPlantDataProxy>    PlantDataProxy    = new Injectable<IPlantDataProxy>();
        public readonly Injectable<ISePlantDataProxy>  SePlantDataProxy  = new Injectable<ISePlantDataProxy>();
        public readonly Injectable<IMedPlantDataProxy> MedPlantDataProxy = new Injectable<IMedPlantDataProxy>();
        public readonly Injectable<ITimeProgProxy>     TimeProgProxy     = new Injectable<ITimeProgProxy>();

        public SetTimeProgAsyncOperation(AppStateSnapshot appState, WeeklyPlan weeklyPlan)
            : base(eOperationId.SetTimeProg, appState)
        {
            m_weeklyPlan = weeklyPlan.Clone();
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            var token  = m_cancellationTokenSource.Token;

            // The plan is packed, copied into a DTO by CoreObjMapper, and sent with the session's
            // auth token and gateway id.
            var packed = PackedWeeklyPlan.FromWeeklyPlan(m_weeklyPlan);
            var packedDto = CoreObjMapper.Map(packed, new PackedWeeklyPlanDTO());

            var result = await TimeProgProxy.@_.SetTimeProg(m_appState.AuthToken, m_appState.CurrentGatewayId, packedDto, token);
            // A failed upload returns here with the status code as the failure reason, so no mode
            // change is sent.
            if (!result.Success)
            {
                return ResultInfo.Failure(result.StatusCode.ToFailureReason());
            }

            switch (m_appState.WheType)
            {
                case eWheType.Velis:
                {
                    // Only OnBeforeEnqueue sets m_prevPlantData, so that hook must run before this
                    // operation executes; the check guards that order.
                    Check.That<Assertion>().WithId("150903122445").IsNotNull(m_prevPlantData);
                    // Only a snapshot mode passing IsDailyProg leads to a server request, which
                    // sends WinterWeeklyProg together with the previous mode. For example, a daily
                    // mode sends the request, while a weekly mode sends nothing, even though both
                    // were shown locally as weekly programming.
                    if (m_prevPlantData.Mode.IsDailyProg())
                    {
                        var result2 = await PlantDataProxy.@_.SetPlantMode(m_appState.AuthToken, m_appState.CurrentGatewayId, eVelisPlantMode.WinterWeeklyProg, m_prevPlantData.Mode, token);
                        if (!result2.Success)
                        {
                            return ResultInfo.Failure(result2.StatusCode.ToFailureReason());
                        }
                    }
                }
                    break;

                case eWheType.Se:
                {
                    Check.That<Assertion>().WithId("170627130919").IsNotNull(m_prevSePlantData);
                    if (m_prevSePlantData.Mode.IsDailyProg())
                    {
                        var result2 = await SePlantDataProxy.@_.SetPlantMode(m_appState.AuthToken, m_appState.CurrentGatewayId, eSePlantMode.WinterProg, m_prevSePlantData.Mode, token);
                        if (!result2.Success)
                        {
                            return ResultInfo.Failure(result2.StatusCode.ToFailureReason());
                        }
                    }
                }
                    break;

                // These three types share the Med plant data table, proxy and predictor.
                case eWheType.Med:
                case eWheType.Se200:
                case eWheType.Velis200:
                {
                    Check.That<Assertion>().WithId("170711103858").IsNotNull(m_prevMedPlantData);
                    if (m_prevMedPlantData.Mode.IsDailyProg())
                    {
                        var result2 = await MedPlantDataProxy.@_.SetPlantMode(m_appState.AuthToken, m_appState.CurrentGatewayId, eMedPlantMode.WinterWeeklyProg, m_prevMedPlantData.Mode, token);
                        if (!result2.Success)
                        {
                            return ResultInfo.Failure(result2.StatusCode.ToFailureReason());
                        }
                    }
                }
                    break;

                default:
                    // An appliance type not listed here throws instead of returning a failure
                    // result.
                    throw new ArgumentOutOfRangeException();
            }

            return ResultInfo.Success();
        }

        internal override void OnBeforeEnqueue()
        {
            // The old plan is kept before the record is overwritten, so that Undo can restore it.
            var tp = Database.TimeProgs.GetOrDefault(m_appState.CurrentGatewayId);
            m_prevWeeklyPlan = tp.WeeklyPlan != null ? tp.WeeklyPlan.Clone() : null;
            tp.WeeklyPlan = m_weeklyPlan;
            Database.TimeProgs.AddOrUpdate(tp);

            switch (m_appState.WheType)
            {
                case eWheType.Velis:
                {
                    var pd = Database.PlantData.Get(m_appState.CurrentGatewayId);
                    m_prevPlantData = pd.Clone();

                    // The test uses the snapshot just taken, which holds the mode before this
                    // change. A weekly or daily programmed plant is set locally to weekly
                    // programming, run through Predictor.Predict and stored. Any other mode leaves
                    // the stored plant data as it was.
                    if (m_prevPlantData.Mode.IsWeeklyOrDailyProg())
                    {
                        pd.Mode = eVelisPlantMode.WinterWeeklyProg;
                        Predictor.Predict(pd);
                        Database.PlantData.AddOrUpdate(pd);
                    }
                }
                    break;

                case eWheType.Se:
                {
                    var pd = Database.SePlantData.Get(m_appState.CurrentGatewayId);
                    m_prevSePlantData = pd.Clone();

                    if (m_prevSePlantData.Mode.IsWeeklyOrDailyProg())
                    {
                        pd.Mode = eSePlantMode.WinterProg;
                        SePredictor.Predict(pd);
                        Database.SePlantData.AddOrUpdate(pd);
                    }
                }
                    break;

                case eWheType.Med:
                case eWheType.Se200:
                case eWheType.Velis200:
                {
                    var pd = Database.MedPlantData.Get(m_appState.CurrentGatewayId);
                    m_prevMedPlantData = pd.Clone();

                    if (m_prevMedPlantData.Mode.IsWeeklyOrDailyProg())
                    {
                        pd.Mode = eMedPlantMode.WinterWeeklyProg;
                        MedPredictor.Predict(pd);
                        Database.MedPlantData.AddOrUpdate(pd);
                    }
                }
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        internal override void OnAfterEnqueue()
        {
            // All pending time program syncs are removed, and one new sync is added at the end of
            // the queue.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.SynchronizeTimeProgData);
            OperationQueue.Enqueue(new SynchronizeTimeProgDataAsyncOperation(m_appState));

            switch (m_appState.WheType)
            {
                case eWheType.Velis:
                {
                    Check.That<Assertion>().WithId("150903121709").IsNotNull(m_prevPlantData);
                    var mode = m_prevPlantData.Mode;
                    // Velis tests the previous mode for WinterContinuous or WinterWeeklyProg,
                    // while the other types use IsWeeklyOrDailyProg. When the test holds, any
                    // pending home data sync is replaced with a single new one.
                    if(mode == eVelisPlantMode.WinterContinuous || mode == eVelisPlantMode.WinterWeeklyProg)
                    {
                        OperationQueue.RemoveWhere(x => x.Id == eOperationId.SynchronizeHomeData);
                        OperationQueue.Enqueue(new SynchronizeHomeDataAsyncOperation(m_appState));
                    }
                }
                    break;

                case eWheType.Se:
                {
                    Check.That<Assertion>().WithId("170627125708").IsNotNull(m_prevSePlantData);
                    if (m_prevSePlantData.Mode.IsWeeklyOrDailyProg())
                    {
                        OperationQueue.RemoveWhere(x => x.Id == eOperationId.SeSynchronizeHomeData);
                        OperationQueue.Enqueue(new SeSynchronizeHomeDataAsyncOperation(m_appState));
                    }
                }
                    break;

                case eWheType.Med:
                case eWheType.Se200:
                case eWheType.Velis200:
                {
                    Check.That<Assertion>().WithId("170711103718").IsNotNull(m_prevMedPlantData);
                    if(m_prevMedPlantData.Mode.IsWeeklyOrDailyProg())
                    {
                        OperationQueue.RemoveWhere(x => x.Id == eOperationId.MedSynchronizeHomeData);
                        OperationQueue.Enqueue(new MedSynchronizeHomeDataAsyncOperation(m_appState));
                    }
                }
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The plant data snapshot for the current type is written back even when OnBeforeEnqueue
        /// left the stored data unchanged.
        /// </summary>
        internal override void Undo()
        {
            switch (m_appState.WheType)
            {
                case eWheType.Velis:
                    Database.PlantData.AddOrUpdate(m_prevPlantData);
                    break;

                case eWheType.Se:
                    Database.SePlantData.AddOrUpdate(m_prevSePlantData);
                    break;

                case eWheType.Med:
                case eWheType.Se200:
                case eWheType.Velis200:
                    Database.MedPlantData.AddOrUpdate(m_prevMedPlantData);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The stored record is replaced by a new TimeProg that holds only the gateway id and
            // the previous plan, which may be null.
            Database.TimeProgs.AddOrUpdate(new TimeProg
            {
                GatewayId  = m_appState.CurrentGatewayId,
                WeeklyPlan = m_prevWeeklyPlan,
            });
        }
    }
}
