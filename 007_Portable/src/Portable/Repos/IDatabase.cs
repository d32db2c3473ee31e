/*
 * Entry point to storage: a repository per entity type, transactions and change events.
 */
using System;
using UtilsLite;

namespace QuanoLin.Mobile.Entities.Repos
{
    public interface IDatabase
    {
        /// <summary>
        /// Generic access for any entity type; the typed properties below give repositories with
        /// extra gateway-, name- or user-based queries.
        /// </summary>
        IRepository<T> RepositoryFor<T>() where T : class, IEntity, new();

        ITransaction BeginTransaction();

        IPlantRepository Plants { get; }

        IPlantDataRepository PlantData { get; }

        ISePlantDataRepository SePlantData { get; }

        IMedPlantDataRepository MedPlantData { get; }

        ISlpPlantDataRepository SlpPlantData { get; }

        IFuncStepItemRepository FuncStepItems { get; }

        ILoginRepository Logins { get; }

        IBusErrorRepository BusErrors { get; }

        ITimeProgRepository TimeProgs { get; }

        ISequenceRepository Sequences { get; }

        IPreferenceRepository Preferences { get; }

        IScenarioRepository Scenarios { get; }

        ISlpScenarioRepository SlpScenarios { get; }

        IPlantSettingRepository PlantSettings { get; }

        ISlpTimeProgRepository SlpTimeProgs { get; }

        /// <summary>
        /// Each event carries the affected entity, and handlers can read IEntity.PrimaryKey to tell
        /// which record changed.
        /// </summary>
        event EventHandler<EventArgs<IEntity>> EntityChanged;

        event EventHandler<EventArgs<IEntity>> EntityAdded;

        event EventHandler<EventArgs<IEntity>> EntityRemoved;
    }
}
