/*
 * Serves consumption time series (sequences) for a gateway. It reads them from the local database
 * and, when the cache policy reports them expired, fetches fresh ones through the report proxy.
 * Each fetched series is dated from the plant's local time and everything is stored in one
 * transaction. For some plant types the electricity and gas series are summed per period into a
 * combined kwh series. Reset asks the server to reset, then deletes the gateway's stored
 * sequences.
 */
namespace QuanoLin.Mobile.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using BrineNex.Common.Communications.Models;
    using QuanoLin.Mobile.Communications;
    using QuanoLin.Mobile.Communications.Proxies;
    using QuanoLin.Mobile.Core.Infrastructure;
    using QuanoLin.Mobile.Core.Services.CachePolicies;
    using QuanoLin.Mobile.Entities;
    using UtilsLite;
    using UtilsLite.Diagnostics;
    using UtilsLite.Extensions;
    using UtilsLite.Patterns;

    public class ReportService : DiagnosableObject, IReportService
    {
        /// <summary>
        /// Dependencies are public Injectable wrappers, each reached through its `_` member at the
        /// moment of use.
        /// </summary>
        public readonly Injectable<IReportProxy> ReportProxy = new Injectable<IReportProxy>();
        public readonly Injectable<Entities.Repos.IDatabase> Database = new Injectable<Entities.Repos.IDatabase>();
        public readonly Injectable<IClock> Clock = new Injectable<IClock>();
        public readonly Injectable<ICoreObjMapper> CoreObjMapper = new Injectable<ICoreObjMapper>();

        /// <summary>
        /// Returns the stored sequences if the policy still accepts them; otherwise it refreshes
        /// them from the server. A failed proxy call becomes a failure result carrying the mapped
        /// status code, with the database left unchanged.
        /// </summary>
        private async Task<IResultInfo<IList<Sequence>>> _GetSequences
            (AuthToken authToken,
            string gatewayId,
            ICacheExpirationPolicy policy,
            CancellationToken cancellationToken)
        {
            Check.That<PreCondition>()
                .WithId("710201000828").IsNotNull(authToken)
                .WithId("710201000829").IsTrue(authToken.Authenticated)
                .WithId("710201000830").IsNotNullOrEmpty(gatewayId)
                .WithId("170608121332").IsNotNull(policy);

            // These kinds drive the cache lookup before the plant is read, and they also drive the
            // removal of old series when the server sends nothing.
            IEnumerable<eSequenceKind> kinds = eSequenceKind.KwhConsumption.Enumerate();
            Sequence[] seqs = Database._.Sequences
                .Where(gatewayId, kinds)
                .ToArray();
            // A non-expired set is returned as stored, without contacting the server.
            bool stampCheck = policy.IsExpired(seqs);
            if (stampCheck == false)
            {
                return ResultInfo.Success(seqs);
            }

            IEnumerable<eEnergyUsageDTO> tempUsages = eEnergyUsageDTO.KwhConsumption.Enumerate();

            // For WheKwh and WheElMeKwh plants the server is asked for electricity and gas
            // separately. The kinds list widens to all three, so the empty-reply cleanup below
            // also covers them.
            Plant plant = Database._.Plants.Get(gatewayId);
            if (plant.WheType == eWheType.WheKwh || plant.WheType == eWheType.WheElMeKwh)
            {
                tempUsages = new[]
                    {
                        eEnergyUsageDTO.ElConsumption,
                        eEnergyUsageDTO.GasConsumption,
                    };
                kinds = new[]
                    {
                        eSequenceKind.KwhConsumption,
                        eSequenceKind.ElConsumption,
                        eSequenceKind.GasConsumption,
                    };
            }

            using (var logger = CodePerformanceLogger.Create("ReportService._GetSequences"))
            {
                ProxyResult<List<SequenceDTO>> proxyRes =
                    await ReportProxy._.ConsKwhSequences
                        (authToken, gatewayId, tempUsages, cancellationToken);
                if (proxyRes.Success == false)
                    return ResultInfo.Failure<IList<Sequence>>(proxyRes.StatusCode.ToFailureReason());

                // The local time read here is the anchor from which every fetched series is dated
                // backwards.
                DateTime localTime = plant.LocalTime(Clock._);
                using (var trans = Database._.BeginTransaction())
                {
                    var temp = new List<Sequence>();
                    if (proxyRes.Result.IsNullOrEmpty() == false)
                    {
                        // Only KwhConsumption, ElConsumption and GasConsumption DTOs are kept; any
                        // other kind in the reply is ignored.
                        IEnumerable<SequenceDTO> seq =
                            proxyRes.Result.Where
                                (x => x.Kind == eSequenceKindDTO.KwhConsumption
                                        || x.Kind == eSequenceKindDTO.ElConsumption
                                        || x.Kind == eSequenceKindDTO.GasConsumption);
                        foreach (SequenceDTO t in seq)
                        {
                            Sequence s = CoreObjMapper._.Map(t, new Sequence());
                            s.GatewayId = gatewayId;
                            // FirstXValue is set so the series ends near the current local time.
                            // The mapped period picks how far back each value reaches.
                            switch (s.Period)
                            {
                                case eSequencePeriod.Hourly:
                                    // Hourly points lie two hours apart and end on an even hour.
                                    // Example: if rounding gives 15:00, the odd hour drops to
                                    // 14:00, and with 12 values the start is 14:00 minus 22 hours,
                                    // i.e. 16:00 the previous day. Max keeps an empty series from
                                    // starting after the anchor.
                                    DateTime lastStamp = localTime.RoundToHours();
                                    if (lastStamp.TimeOfDay.Hours % 2 != 0)
                                        lastStamp = lastStamp.AddHours(-1);
                                    s.FirstXValue = lastStamp.AddHours(-Math.Max((s.YValues.Count - 1) * 2, 0));
                                    break;
                                case eSequencePeriod.Daily:
                                    // With 7 daily values on local date D, the first x value is D
                                    // minus 7 days.
                                    s.FirstXValue = localTime.Date.AddDays(-s.YValues.Count);
                                    break;
                                case eSequencePeriod.ThirtyDayPeriod:
                                    // Each value here spans two days, so 15 values on date D start
                                    // at D minus 30 days.
                                    s.FirstXValue = localTime.Date.AddDays(-s.YValues.Count * 2);
                                    break;
                                case eSequencePeriod.Monthly:
                                    s.FirstXValue = localTime.Date.AddMonths(-s.YValues.Count);
                                    break;
                                default:
                                    // An unmapped period throws before Commit is reached, and the
                                    // exception leaves this method.
                                    throw new ArgumentOutOfRangeException();
                            }

                            temp.Add(s);
                            Database._.Sequences.AddOrUpdate(s);
                        }

                        if (plant.WheType == eWheType.WheElMeKwh || plant.WheType == eWheType.WheKwh)
                        {
                            // Within each period, the series are folded together with Sum starting
                            // from the group's first member. The result is relabelled
                            // KwhConsumption, added to the returned list and stored.
                            foreach (var period in temp.GroupBy(x => x.Period))
                            {
                                Sequence first = period.First();
                                foreach (Sequence x in period.Skip(1))
                                    first = first.Sum(x);

                                first.Kind = eSequenceKind.KwhConsumption;
                                temp.Add(first);
                                Database._.Sequences.AddOrUpdate(first);
                            }
                        }
                    }
                    else
                    {
                        // When the server sends nothing, every stored series of the tracked kinds
                        // is removed. It is replaced by one empty series per kind and per period,
                        // dated today in UTC. The returned list stays empty while the database
                        // holds these empty entries.
                        Database._.Sequences
                            .Where(gatewayId, kinds)
                            .Each
                                (x =>
                                {
                                    Database._.Sequences.Remove(x);
                                });
                        foreach (eSequenceKind kind in kinds)
                        {
                            foreach (eSequencePeriod period in EnumHelper<eSequencePeriod>.Values)
                            {
                                Database._.Sequences.AddOrUpdate
                                    (new Sequence()
                                    {
                                        GatewayId = gatewayId,
                                        FirstXValue = Clock._.UtcNow.Date,
                                        Kind = kind,
                                        Period = period,
                                        YValues = UtilsLite.Collections.EmptyList<decimal>.Instance,
                                    });
                            }
                        }
                    }

                    // Commit comes after all removals and writes. The result is the mapped series
                    // plus any combined ones, or an empty list on the empty-reply path.
                    trans.Commit();
                    return ResultInfo.Success(temp);
                }
            }
        }

        /// <summary>
        /// Public entry point. It passes its arguments straight to the shared refresh logic above.
        /// </summary>
        public async Task<IResultInfo<IList<Sequence>>> ConsKwhSequences
            (AuthToken authToken,
            string gatewayId,
            ICacheExpirationPolicy policy,
            CancellationToken cancellationToken)
        {
            return await _GetSequences(authToken, gatewayId, policy, cancellationToken);
        }

        /// <summary>
        /// The server reset runs first, and local sequences are deleted only if it succeeds. The
        /// filter uses the gateway id alone, so series of every kind for that gateway are removed,
        /// not just the consumption kinds.
        /// </summary>
        public async Task<IResultInfo<Null>> Reset
            (AuthToken authToken,
            string gatewayId,
            CancellationToken cancellationToken)
        {
            Check.That<PreCondition>()
                .WithId("710201000837").IsNotNull(authToken);
            Check.That<PreCondition>()
                .WithId("710201000838").IsTrue(authToken.Authenticated);
            Check.That<PreCondition>()
                .WithId("710201000839").IsNotNullOrEmpty(gatewayId);

            ProxyResult<Null> proxyRes =
                await ReportProxy._.Reset
                    (authToken, gatewayId, cancellationToken);
            if (proxyRes.Success == false)
                return ResultInfo.Failure<Null>(proxyRes.StatusCode.ToFailureReason());

            using (var trans = Database._.BeginTransaction())
            {
                Database._.Sequences
                    .Where(gatewayId)
                    .Each(x => Database._.Sequences.Remove(x));
                trans.Commit();
            }

            return ResultInfo.Success();
        }
    }
}
