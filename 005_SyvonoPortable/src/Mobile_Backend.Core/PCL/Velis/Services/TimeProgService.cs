/*
 * Reads and writes a gateway's weekly shower schedule, keeping a local database copy in step with
 * a backend proxy. Reading returns the cached schedule while the cache policy accepts it;
 * otherwise it fetches the packed plan, unpacks it, derives shower quantities from temperatures
 * for temperature-based water heater types, and stores or removes the cached entry. Writing runs
 * in a worker pool session and a database transaction: it sends a copy of the plan, stores the
 * caller's plan, switches some plant modes, and commits only after every step succeeds. A separate
 * check scans eight days of setpoints for pairs spaced too closely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models.Velis.TimeProg;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Threading;

namespace QuanoLin.Mobile.Core.Services
{
	public class TimeProgService : DiagnosableObject, ITimeProgService
	{
		/// <summary>
		/// Dependencies are held as injectables and read through Instance each time they are used.
		/// </summary>
		public readonly Injectable<ITimeProgProxy> TimeProgProxy = new Injectable<ITimeProgProxy>();
		public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
		public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
		public readonly Injectable<IWorkerPool> WorkerPool = new Injectable<IWorkerPool>();
		public readonly Injectable<ICoreObjMapper> CoreObjMapper = new Injectable<ICoreObjMapper>();
		public readonly Injectable<IWheCalculatorFactory> WheCalculatorFactory = new Injectable<IWheCalculatorFactory>();

		#region ITimeProgService

		public async Task<IResultInfo<TimeProg>> GetTimeProg(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken)
		{
			Check.That<PreCondition>()
				.WithId("710201001626").IsNotNull(authToken)
				.WithId("710201001627").IsTrue(authToken.Authenticated)
				.WithId("710201001628").IsNotNullOrEmpty(gatewayId)
				.WithId("170608132025").IsNotNull(policy);

			{
				// The cached entry is returned unchanged when the policy does not treat it as
				// expired; only then is the backend skipped.
				var tmp = Database.Instance.TimeProgs.TryGet(gatewayId);
				if(!policy.IsExpired(tmp))
					return ResultInfo.Success(tmp);
			}

			using(CodePerformanceLogger.Create(nameof(TimeProgService) + "." + nameof(GetTimeProg)))
			{
				var resultDto = await TimeProgProxy.Instance.GetTimeProg(authToken, gatewayId, cancellationToken);
				// A failed backend call returns a failure built from the HTTP status and leaves
				// the cached entry untouched.
				if (!resultDto.Success)
					return ResultInfo.Failure<TimeProg>(HttpStatusCodeHelper.ToFailureReason(resultDto.StatusCode));

				TimeProg ret = null;
				if (resultDto.Result != null)
				{
					var tmp = CoreObjMapper.Instance.Map(resultDto.Result, new PackedWeeklyPlan());

					ret = new TimeProg
					{
						GatewayId = gatewayId,
						WeeklyPlan = tmp.ToWeeklyPlan()
					};

					//This Is a WHE and Scheduled Showers are in Velis (we store temperature and the App will set quantity dependsing on the number of users)
					var plant = Database.Instance.Plants.Get(gatewayId);
					// For temperature-based types, each setpoint's quantity is filled from its
					// temperature by a calculator made for this gateway. The cached plan then
					// carries quantities as well as temperatures.
					if(WheTypeHelper.UseTemperatureAsSetpoint(plant.WheType))
					{
						var calc = WheCalculatorFactory.Instance.Create(gatewayId);
						ret.WeeklyPlan.SelectMany(x => x.Value).Each(x => x.Quantity = calc.ShowersFromTemperature(x.Temperature));
					}


					Database.Instance.TimeProgs.AddOrUpdate(ret);
				}
				else
				{
					// A successful response with no plan means the gateway has none, so the cached
					// entry is dropped and success is returned with a null value.
					Database.Instance.TimeProgs.Remove(gatewayId);
				}

				return ResultInfo.Success(ret);
			}
		}
		public async Task<IResultInfo<Null>> SetTimeProg(AuthToken authToken, string gatewayId, WeeklyPlan weeklyPlan, CancellationToken cancellationToken)
		{
			Check.That<PreCondition>()
				.WithId("710201001629").IsNotNull(authToken)
				.WithId("710201001630").IsTrue(authToken.Authenticated)
				.WithId("710201001631").IsNotNullOrEmpty(gatewayId);
			// The lambda sets the captured result and ends the session in its finally block.
			// Awaiting session.Task below makes the caller wait until that has happened.
			var session = WorkerPool.Instance.BeginSession(true);
			var result = ResultInfo.Success();
			await WorkerPool.Instance.Run(session,  async () =>
			 {
				 try
				 {
					 using (var tx = Database.Instance.BeginTransaction()) //Store Transaction to allow rollback in case call to backend fails
					 {
						 // Quantities are zeroed on a clone, so the caller's plan keeps its
						 // quantities and is stored as given further down.
						 var tmp = weeklyPlan.Clone();
						 //Plant wht type is a user data so it doesn't change from when the data are read to now. Moreover it is independent from weekly plan
						 var wheType = Database.Instance.Plants.Get(gatewayId).WheType;

						 if (WheTypeHelper.UseTemperatureAsSetpoint(wheType))
							tmp.SelectMany(x => x.Value).Each(x => x.Quantity = 0); //Velis can't understand Quanity, zeroes



						 var packedObj = PackedWeeklyPlan.FromWeeklyPlan(tmp);

						 //Convert Velis Objects to DTO

						 var dtoToSend = CoreObjMapper.Instance.Map(packedObj, new PackedWeeklyPlanDTO());

						 var resultDto = await TimeProgProxy.Instance.SetTimeProg(authToken, gatewayId, dtoToSend, cancellationToken);
						 if (!resultDto.Success)
						 {
							 // Returning here skips the commit, so nothing written inside the
							 // transaction is kept.
							 result = ResultInfo.Failure(HttpStatusCodeHelper.ToFailureReason(resultDto.StatusCode));
							 return;
						 }

						 //Update DB
						 var resultObj = new TimeProg { GatewayId = gatewayId.Trim(), WeeklyPlan = weeklyPlan, };
						 // The database key uses the trimmed gateway id, while the backend calls
						 // use the id as passed.
						 Database.Instance.TimeProgs.AddOrUpdate(resultObj);



						 switch(wheType)
						 {
							 case (eWheType.GalantsBasic):
							 {
								 var plantData = Database.Instance.PlantData.Get(gatewayId);
								 // Leaving Boost is done by requesting GoodNight, with the current
								 // mode passed along.
								 if(plantData.Mode == eVelisPlantMode.Boost) //if Boost is in ON mode it has to be switched OFF in order to enable user programming
								 {
									 var tmpResultInfo = await PlantService.Instance.SetPlantMode(authToken, gatewayId, eVelisPlantMode.GoodNight, plantData.Mode, cancellationToken);
									 if (!tmpResultInfo.Success)
									 {
										 result = ResultInfo.Failure(tmpResultInfo.FailureReason);
										 return;
									 }
								 }
							 } break;

							 case (eWheType.TwoUsersComfort):
							 {
								 var seData = Database.Instance.SePlantData.Get(gatewayId);
								 // For this type, a daily-program mode is replaced with
								 // GoodMorning.
								 if (SePlantModeHelper.IsDailyProg(seData.Mode))
								 {
									 var tmpResultInfo = await PlantService.Instance.SetSePlantMode(authToken, gatewayId, eSePlantMode.GoodMorning, seData.Mode, cancellationToken);
									 if (!tmpResultInfo.Success)
									 {
										 result = ResultInfo.Failure(tmpResultInfo.FailureReason);
										 return;
									 }
								 }
							 } break;

							 case (eWheType.MED100B):
							 case (eWheType.MED150B):
							 case (eWheType.MED200B):
							 {
								 var medData = Database.Instance.MedPlantData.Get(gatewayId);
								 // For all three MED types, a daily-program mode is replaced with
								 // On.
								 if (MedPlantModeHelper.IsDailyProg(medData.Mode))
								 {
									 var tmpResultInfo = await PlantService.Instance.SetMedPlantMode(authToken, gatewayId, eMedPlantMode.On, medData.Mode, cancellationToken);
									 if (!tmpResultInfo.Success)
									 {
										 result = ResultInfo.Failure(tmpResultInfo.FailureReason);
										 return;
									 }
								 }
							 } break;

							 default:
								 // Any other heater type throws after the backend has accepted the
								 // plan. The catch below faults the session, and the transaction
								 // is not committed.
								 throw new ArgumentOutOfRangeException();
						 }


						 // This line is reached only when the send and any needed mode change have
						 // succeeded.
						 tx.Commit();
					 }
				 }
				 catch(Exception e)
				 {
					 ExceptionManager.Manage(e);
					 // A fault is reported through the session and not through the returned
					 // result.
					 session.Fault(e);
				 }
				 finally
				 {
					 session.End();
				 }
			 }, cancellationToken);
			await session.Task;
			return result;

		}

		public bool AnySetpointTooCloseTogether(TimeProg timeProg)
		{
			bool ret = false;

			var gatewayId = timeProg.GatewayId;

			const int AVERAGE_FRULLO_CONSUMPTION_PER_MINUTE = 50;

			var wheType = Database.Instance.Plants.Get(gatewayId).WheType;

			//WE first sort timeprog by day and time

			var start = DateTime.UtcNow.Date;
			
			// Eight dates are used so the last day repeats the first weekday. For example, if
			// today is Monday, a Sunday 22:00 setpoint is compared with the next Monday 06:00 one,
			// a gap of 480 minutes.
			var dates = Enumerable.Range(0, 8).Select(i => start.AddDays(i)).ToArray();


			var listOfSetpoints = new List<Tuple<DateTime, ScheduledShowers>>();
			foreach (var date in dates)
			{
				// Setpoints are sorted within each day and days are added in date order, so the
				// list is chronological and adjacent items are consecutive setpoints.
				foreach (var periodicSetpoint in timeProg.WeeklyPlan[date.DayOfWeek].OrderBy(x => x.TimeOfDay))
				{
					listOfSetpoints.Add(Tuple.Create(date.Add(periodicSetpoint.TimeOfDay), periodicSetpoint));
				}
			}

			for (var i = 1; i < listOfSetpoints.Count; i++)
			{
				var prevSetpoint = listOfSetpoints[i - 1];
				var curSetpoint = listOfSetpoints[i];

				var timeDelta = curSetpoint.Item1.Subtract(prevSetpoint.Item1).TotalMinutes;
				

				if (WheTypeHelper.UseTemperatureAsSetpoint(wheType))
				{
					var calc = WheCalculatorFactory.Instance.Create(gatewayId);
					// The required time is the calculator's heating time up to the current
					// setpoint's temperature. It is checked against the gap since the previous
					// setpoint.
					var requiredTime = calc.TimeRequiredToHeatWater(20, curSetpoint.Item2.Temperature).TotalMinutes;

					//differenza tra setpoint in minuti rispetto a dato temperatura, se minore del tempo richiesto per il riscaldamento si segnala errore!
					if (timeDelta < requiredTime)
					{
						ret = true;
						// The scan stops at the first conflict, so the method only reports whether
						// any conflict exists.
						break;
					}
				}
				else
				{
					// The quantity scaled by the constant is compared with the gap in minutes. For
					// example, a quantity of 2 gives 100, so a gap under 100 minutes counts as too
					// close.
					var timeToPump = curSetpoint.Item2.Quantity * AVERAGE_FRULLO_CONSUMPTION_PER_MINUTE;

					if (timeDelta < timeToPump)
					{
						ret = true;
						break;
					}
				}
				
			}

			return ret;
		}

		#endregion
	}
}
