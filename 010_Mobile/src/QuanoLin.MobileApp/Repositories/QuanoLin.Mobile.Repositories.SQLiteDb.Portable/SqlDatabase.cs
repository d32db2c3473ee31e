/*
 * Serves as the app's single SQLite data store: it resolves a connection factory, object mapper
 * and clock, lazily opens one connection, and builds fifteen repositories that all receive this
 * instance, the mapper and the clock. Construction runs in a fixed order: bind the connection
 * factory, build the repositories, create every table, then call Logins.SecureUserNamesIfNeeded.
 * Callers reach the repositories either through the typed properties or through RepositoryFor<T>,
 * which matches on the entity type. The three internal Raise methods turn entity notifications
 * into the public EntityAdded, EntityChanged and EntityRemoved events, each sent with this
 * database as sender.
 */
namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    #region Using Directives

    using System;
    using Entities;
    using Entities.Repos;
    using Infrastructure;
    using SQLite;
    using UtilsLite;
    using UtilsLite.Diagnostics;
    using UtilsLite.Patterns;

    #endregion

    /// <summary>
    ///     Provides access to SQLite database
    /// </summary>
    public class SqlDatabase : IDatabase
    {
        #region Constants

        public const int SchemaVersion = 6;

        #endregion

        public readonly Injectable<ISQLiteConnectionFactory> ConnectionFactory = new Injectable<ISQLiteConnectionFactory>();
        public readonly Injectable<IClock> Clock = new Injectable<IClock>();
        public readonly Injectable<ISqlObjMapper> SqlObjMapper = new Injectable<ISqlObjMapper>();
        /// <summary>
        /// The first read of Value calls the factory's Create, and every later read returns that
        /// same connection.
        /// </summary>
        private readonly Lazy<ISQLiteConnection> m_connection;
        private readonly IPlantRepository m_plantRepository;
        private readonly IPlantDataRepository m_plantDataRepository;
        private readonly IPlantSettingRepository m_plantSettingsRepository;
        private readonly ISePlantDataRepository m_sePlantDataRepository;
        private readonly IMedPlantDataRepository m_medPlantDataRepository;
        private readonly ISlpPlantDataRepository m_slpPlantDataRepository;
        private readonly IFuncStepItemRepository m_funcStepItemRepository;
        private readonly ILoginRepository m_loginRepository;
        private readonly IBusErrorRepository m_busErrorRepository;
        private readonly ITimeProgRepository m_timeProgRepository;
        private readonly IScenarioRepository m_scenarioRepository;
        private readonly ISequenceRepository m_sequenceRepository;
        private readonly IPreferenceRepository m_preferenceRepository;
        private readonly ISlpTimeProgRepository m_slpTimeProgRepository;
        private readonly ISlpScenarioRepository m_slpScenarioRepository;

        #region Constructors

        public SqlDatabase()
        {
            // The method-group conversion evaluates ConnectionFactory.@_ right away to bind the
            // delegate, but Create itself is not called inside this scope.
            using (PerfEvents.AddScope("SqlDatabase.CreateConnectionFactory"))
                m_connection = new Lazy<ISQLiteConnection>(this.ConnectionFactory.@_.Create);

            //
            // CREATE REPOSITORIES
            //

            var objMapper = this.SqlObjMapper.@_;
            // The mapper and clock are each read once and handed to every repository, so all
            // repositories share the same two instances.
            var clock = this.Clock.@_;
            using (PerfEvents.AddScope("SqlDatabase.CreateRepositories"))
            {

                // Only Plants and Logins go through Cache() and are then cast back to their
                // interface with DownCast; the other thirteen repositories are used without a
                // cache wrapper.
                m_plantRepository = new PlantRepository(this, objMapper, clock).Cache().DownCast<IPlantRepository>();
                m_plantDataRepository = new PlantDataRepository(this, objMapper, clock);
                m_sePlantDataRepository = new SePlantDataRepository(this, objMapper, clock);
                m_slpPlantDataRepository = new SlpPlantDataRepository(this, objMapper, clock);
                m_medPlantDataRepository = new MedPlantDataRepository(this, objMapper, clock);
                m_loginRepository = new LoginRepository(this, objMapper, clock).Cache().DownCast<ILoginRepository>();
                m_busErrorRepository = new BusErrorRepository(this, objMapper, clock);
                m_timeProgRepository = new TimeProgRepository(this, objMapper, clock);
                m_scenarioRepository = new ScenarioRepository(this, objMapper, clock);
                m_sequenceRepository = new SequenceRepository(this, objMapper, clock);
                m_preferenceRepository = new PreferenceRepository(this, objMapper, clock);
                m_funcStepItemRepository = new FuncStepItemRepository(this, objMapper, clock);
                m_plantSettingsRepository = new PlantSettingRepository(this, objMapper, clock);
                m_slpTimeProgRepository = new SlpTimeProgRepository(this, objMapper, clock);
                m_slpScenarioRepository = new SlpScenarioRepository(this, objMapper, clock);
            }

            // This is the first read of Connection, so the connection is actually opened here
            // during construction, before the login step below goes through the cached login
            // repository.
            using (PerfEvents.AddScope("SqlDatabase.CreateTables"))
                this.CreateTables();

            //
            // ENCRYPT
            //

            using (PerfEvents.AddScope("SqlDatabase.SecureLogins"))
                this.Logins.SecureUserNamesIfNeeded();
        }
        #endregion

        //
        // CONNECTION PROPERTIES
        //

        public ISQLiteConnection Connection { get { return m_connection.Value; } }

        /// <summary>
        /// Calls CreateTable once for each of sixteen record types, one more than there are
        /// repositories, because DailyProgRecord gets a table but no repository in this class. The
        /// method is public, so it can also be called again after construction.
        /// </summary>
        public void CreateTables() 
        {
            // Holding the lock on this instance keeps table creation from running at the same time
            // as any other code that locks on the same database object.
            lock (this)
            {
                this.Connection.CreateTable<DbRecords.PlantRecord>();
                this.Connection.CreateTable<DbRecords.PlantDataRecord>();
                this.Connection.CreateTable<DbRecords.SePlantDataRecord>();
                this.Connection.CreateTable<DbRecords.MedPlantDataRecord>();
                this.Connection.CreateTable<DbRecords.SlpPlantDataRecord>();
                this.Connection.CreateTable<DbRecords.LoginRecord>();
                this.Connection.CreateTable<DbRecords.BusErrorRecord>();
                this.Connection.CreateTable<DbRecords.TimeProgRecord>();
                this.Connection.CreateTable<DbRecords.DailyProgRecord>();
                this.Connection.CreateTable<DbRecords.ScenarioRecord>();
                this.Connection.CreateTable<DbRecords.SequenceRecord>();
                this.Connection.CreateTable<DbRecords.PreferenceRecord>();
                this.Connection.CreateTable<DbRecords.FuncStepItemRecord>();
                this.Connection.CreateTable<DbRecords.PlantSettingRecord>();
                this.Connection.CreateTable<DbRecords.SlpTimeProgRecord>();
                this.Connection.CreateTable<DbRecords.SlpScenarioRecord>();
            }
        }

        //
        // SERVICE INTERFACES
        //

        public ITransaction BeginTransaction() { return new Transaction(this); }

        /// <summary>
        /// Every property returns the instance built in the constructor, so repeated reads give the
        /// same object, and Plants and Logins give the caching wrappers.
        /// </summary>
        public IPlantRepository Plants { get { return m_plantRepository; } }
        public IPlantDataRepository PlantData { get { return m_plantDataRepository; } }
        public ISePlantDataRepository SePlantData { get { return m_sePlantDataRepository; } }
        public ISlpPlantDataRepository SlpPlantData { get { return m_slpPlantDataRepository; } }
        public IMedPlantDataRepository MedPlantData { get { return m_medPlantDataRepository; } }
        public IFuncStepItemRepository FuncStepItems { get { return m_funcStepItemRepository; } }
        public ILoginRepository Logins { get { return m_loginRepository; } }
        public IBusErrorRepository BusErrors { get { return m_busErrorRepository; } }
        public ITimeProgRepository TimeProgs { get { return m_timeProgRepository; } }
        public ISequenceRepository Sequences { get { return m_sequenceRepository; } }
        public IPreferenceRepository Preferences { get { return m_preferenceRepository; } }
        public IScenarioRepository Scenarios { get { return m_scenarioRepository; } }
        public ISlpScenarioRepository SlpScenarios { get { return m_slpScenarioRepository; } }
        public IPlantSettingRepository PlantSettings { get { return m_plantSettingsRepository; } }
        public ISlpTimeProgRepository SlpTimeProgs { get { return m_slpTimeProgRepository; } }

        #region IDisposable implementation

        /// <summary>
        /// Reading Value would create the connection if it did not exist yet, but the constructor
        /// already opened it in CreateTables, so this disposes that same connection.
        /// </summary>
        public void Dispose() { m_connection.Value.Dispose(); }

        #endregion

        #region IDatabase implementation

        /// <summary>
        /// Matching uses exact Type equality, so a type derived from one of the listed entities
        /// does not match and falls through to the exception. For example,
        /// RepositoryFor&lt;Login&gt;() returns the cached m_loginRepository. The cast to
        /// IRepository&lt;T&gt; is checked at run time and throws InvalidCastException if the
        /// stored repository does not implement it. Any entity type not in the list, such as one
        /// with no repository here, ends in ArgumentOutOfRangeException.
        /// </summary>
        public IRepository<T> RepositoryFor<T>() where T : class, IEntity, new()
        {
            var type = typeof (T);
            if (type == typeof (Plant)) return (IRepository<T>) m_plantRepository;
            if (type == typeof (PlantData)) return (IRepository<T>) m_plantDataRepository;
            if (type == typeof (SePlantData)) return (IRepository<T>) m_sePlantDataRepository;
            if (type == typeof (MedPlantData)) return (IRepository<T>) m_medPlantDataRepository;
            if (type == typeof (SlpPlantData)) return (IRepository<T>) m_slpPlantDataRepository;
            if (type == typeof (FuncStepItem)) return (IRepository<T>) m_funcStepItemRepository;
            if (type == typeof (Login)) return (IRepository<T>) m_loginRepository;
            if (type == typeof (BusError)) return (IRepository<T>) m_busErrorRepository;
            if (type == typeof (TimeProg)) return (IRepository<T>) m_timeProgRepository;
            if (type == typeof (Scenario)) return (IRepository<T>) m_scenarioRepository;
            if (type == typeof (Sequence)) return (IRepository<T>) m_sequenceRepository;
            if (type == typeof (Preference)) return (IRepository<T>) m_preferenceRepository;
            if (type == typeof (PlantSetting)) return (IRepository<T>) m_plantSettingsRepository;
            if (type == typeof (SlpTimeProg)) return (IRepository<T>) m_slpTimeProgRepository;
            if (type == typeof (SlpScenario)) return (IRepository<T>) m_slpScenarioRepository;
            throw new ArgumentOutOfRangeException();
        }

        #endregion

        #region Events

        /// <summary>
        /// These three events are raised only through the internal Raise methods below.
        /// </summary>
        public event EventHandler<EventArgs<IEntity>> EntityChanged;
        public event EventHandler<EventArgs<IEntity>> EntityAdded;
        public event EventHandler<EventArgs<IEntity>> EntityRemoved;

        /// <summary>
        /// Rejects a null entity through the precondition check before any subscriber is called.
        /// The handler is copied to a local first, so a subscriber removed between the null test
        /// and the call cannot cause a NullReferenceException.
        /// </summary>
        internal void RaiseEntityChangedEvent(IEntity entity)
        {
            Check.That<PreCondition>().WithId("710201001823").IsNotNull(entity);

            var handler = this.EntityChanged;
            if (handler != null) handler(this, new EventArgs<IEntity>(entity));
        }

        /// <summary>
        /// Works the same way as RaiseEntityChangedEvent, with its own check id, but raises
        /// EntityAdded.
        /// </summary>
        internal void RaiseEntityAddedEvent(IEntity entity)
        {
            Check.That<PreCondition>().WithId("710201001824").IsNotNull(entity);

            var handler = this.EntityAdded;
            if (handler != null) handler(this, new EventArgs<IEntity>(entity));
        }

        /// <summary>
        /// Works the same way as RaiseEntityChangedEvent, with its own check id, but raises
        /// EntityRemoved.
        /// </summary>
        internal void RaiseEntityRemovedEvent(IEntity entity)
        {
            Check.That<PreCondition>().WithId("710201001825").IsNotNull(entity);

            var handler = this.EntityRemoved;
            if (handler != null) handler(this, new EventArgs<IEntity>(entity));
        }

        #endregion
    }
}
