namespace QuanoLin.Mobile.Core.Operations
{
    using System;
    using BrineNex.Common.Communications.Protocol;
    using QuanoLin.Common.TimeProg;
    using QuanoLin.Mobile.Core.Configuration;
    using QuanoLin.Mobile.Entities;
    using QuanoLin.Mobile.Entities.Repos;
    using UtilsLite;
    using UtilsLite.Diagnostics;
    using UtilsLite.Extensions;
    using UtilsLite.Patterns;

    /// <summary>
    /// Implements a predictor that given some input values, it will provide the updated values for the Plant data.
    /// </summary>
    public class Predictor : IPredictor
    {
        /// <summary>
        /// Repository of all databases containing the required data for predictions.
        /// </summary>
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        
        /// <summary>
        /// Clock instance. Used to determine the current date and compare it to past ad future dates.
        /// </summary>
        public readonly Injectable<IClock> Clock = new Injectable<IClock>();

        /// <summary>
        /// Application settings that determines how the predictions will be performed (day/night, etc.).
        /// </summary>
        public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();

        /// <summary>
        /// Updates the <paramref name="plantData"/> with values predicted using other database values that contribute to the predictions.
        /// </summary>
        /// <param name="plantData">The data to be modified.</param>
        public void Predict(PlantData plantData)
        {
            Check.That<PreCondition>().WithId("150903102756").IsNotNull(plantData);

            if (!plantData.On)
            {
                plantData.ProcessedRequestedShowers = 0;
                plantData.State = eVelisPlantState.Normal;
                return;
            }
            if (plantData.EcoActive)
            {
                plantData.RemainingTime = PlantData.UndefinedRemainingTime;
                return;
            }

            var plant = Database._.Plants.Get(plantData.GatewayId);

            switch (plantData.Mode)
            {
                case eVelisPlantMode.OneShot:
                    plantData.ProcessedRequestedShowers = plantData.RequestedShowers;
                    plantData.State = eVelisPlantState.Normal;

                    if (plantData.AvailableShowers < plantData.RequestedShowers)
                    {
                        plantData.State = eVelisPlantState.Heating;
                        plantData.RemainingTime = PlantData.UndefinedRemainingTime;
                        return;
                    }
                    plantData.RemainingTime = TimeSpan.Zero;
                    return;
                case eVelisPlantMode.Timed:
                case eVelisPlantMode.Smart:
                    var weeklyPlan = Database._.TimeProgs.GetOrDefault(plantData.GatewayId).WeeklyPlan;
                    var nearestShowers = weeklyPlan.NearestShowers(plant.LocalTime(Clock._));

                    plantData.ProcessedRequestedShowers = 0;
                    if (nearestShowers != null)
                    {
                        plantData.ProcessedRequestedShowers = nearestShowers.Item2;
                    }

                    plantData.RemainingTime = PlantData.UndefinedRemainingTime;
                    if (plantData.AvailableShowers >= plantData.ProcessedRequestedShowers)
                    {
                        plantData.RemainingTime = TimeSpan.Zero;
                        return;
                    }
                    break;
                case eVelisPlantMode.Night:
                    plantData.ProcessedRequestedShowers = plantData.RequestedShowers;
                    plantData.State = eVelisPlantState.Normal;

                    if (AppSettings._.IsNight(Clock._, plant))
                    {
                        if (plantData.AvailableShowers < plantData.RequestedShowers)
                        {
                            plantData.State = eVelisPlantState.Heating;
                            plantData.RemainingTime = PlantData.UndefinedRemainingTime;
                            return;
                        }
                        plantData.RemainingTime = TimeSpan.Zero;
                        return;
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
