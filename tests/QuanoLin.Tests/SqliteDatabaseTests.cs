/*
 * Tests the SQLite-backed repositories of IDatabase against a real database file. Each test resets
 * the shared container's database, resolves it, and writes through its repositories. It then reads
 * back either through that same instance or through a separate SqlDatabase opened by _Reopened,
 * which checks that data reached the file. The cases cover a full add, read, update and remove
 * cycle, changes to a read entity not reaching the stored one, serial lookups kept in step with
 * updates and removals by key, rollback of an uncommitted transaction, sign-out clearing secrets,
 * a weekly plan stored as JSON, and enum columns stored as names. The last is checked with a raw
 * connection mapped onto minimal row classes.
 */
using System;
using System.Linq;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb;
using SQLite;
using Xunit;

namespace QuanoLin.Tests
{
    /// <summary>Parts 007, 009, 010, 013: the entities stored by SqlDatabase in a real SQLite file.</summary>
    public class SqliteDatabaseTests
    {
        #region Services, registered as MyApplication does (TestContainer)

        /// <summary>
        /// xUnit creates a new instance for every test, so the constructor resets and resolves the
        /// database before each one.
        /// </summary>
        private readonly IDatabase m_db;

        public SqliteDatabaseTests()
        {
            // the one database of the test run, emptied through its repositories
            TestContainer.Reset();
            m_db = TestContainer.Resolve<IDatabase>();
        }

        /// <summary>Runs <paramref name="action"/> on another SqlDatabase on the same file, as after a restart of the app.</summary>
        private static void _Reopened(Action<SqlDatabase> action)
        {
            // A second instance with its own state, so reads through it come from the file and not
            // from m_db's in-memory data.
            var db = new SqlDatabase();
            try
            {
                action(db);
            }
            finally
            {
                // Disposed in finally, so a failed assertion inside the action still closes this
                // instance before the file is opened again.
                db.Dispose();
            }
        }

        #endregion

        [Fact]
        public void A_login_and_a_plant_with_its_data_are_stored_read_back_updated_and_removed()
        {
            // A login, a plant and its data are written through the shared instance, then checked
            // and changed through two separate reopened instances.
            m_db.Logins.AddOrUpdate(new Login { UserName = "anna@example.com", Password = "secret", FirstName = "Anna", AuthToken = "tok" });
            m_db.Plants.AddOrUpdate(new Plant { GatewayId = "GW1", GatewaySerial = "S1", Name = "Home", WheType = eWheType.SuperEfficient, Currency = eCurrency.Euro, ElectricityCost = 0.21 });
            m_db.PlantData.AddOrUpdate(new PlantData
            {
                GatewayId = "GW1", On = true, Mode = eVelisPlantMode.WeeklyProg, State = eVelisPlantState.Heating2,
                WaterTemperature = 41.5m, RemainingTime = TimeSpan.FromMinutes(25),
            });

            _Reopened(db =>
            {
                Login login = db.Logins.TryGet("anna@example.com");
                Assert.Equal(("secret", "Anna", "tok"), (login.Password, login.FirstName, login.AuthToken));
                Plant plant = db.Plants.Get("GW1");
                Assert.Equal(("Home", eWheType.SuperEfficient, eCurrency.Euro, (double?)0.21), (plant.Name, plant.WheType, plant.Currency, plant.ElectricityCost));
                PlantData data = db.PlantData.Get("GW1");
                Assert.Equal((true, eVelisPlantMode.WeeklyProg, eVelisPlantState.Heating2, 41.5m, TimeSpan.FromMinutes(25)),
                             (data.On, data.Mode, data.State, data.WaterTemperature, data.RemainingTime));

                Assert.True(db.Plants.TryUpdate("GW1", x => x.Name = "Cottage"));
                // This row leaves On unset. The next reopen reads On as false, which shows that
                // AddOrUpdate replaces the whole stored row rather than merging fields.
                db.PlantData.AddOrUpdate(new PlantData { GatewayId = "GW1", Mode = eVelisPlantMode.Night });
            });

            _Reopened(db =>
            {
                Assert.Equal("Cottage", db.Plants.Get("GW1").Name);
                Assert.Equal((false, eVelisPlantMode.Night), (db.PlantData.Get("GW1").On, db.PlantData.Get("GW1").Mode));

                // Remove returns true when a stored row was deleted.
                Assert.True(db.PlantData.Remove(db.PlantData.Get("GW1")));
                Assert.True(db.Plants.Remove(db.Plants.Get("GW1")));
                // The plant is already gone, so no row matches and Remove returns false.
                Assert.False(db.Plants.Remove(new Plant { GatewayId = "GW1", GatewaySerial = "S1" }));
            });

            // The shared instance sees the removals made through the other instance, and the login
            // it wrote earlier is still there.
            Assert.Null(m_db.Plants.TryGet("GW1"));
            Assert.Null(m_db.PlantData.TryGet("GW1"));
            Assert.Single(m_db.Logins.All());
        }

        [Fact]
        public void A_plant_read_and_changed_but_not_saved_leaves_the_stored_one_as_it_was()
        {
            m_db.Plants.AddOrUpdate(new Plant { GatewayId = "GW1", GatewaySerial = "S1", Name = "Home", WheType = eWheType.Velis });

            // each first read fills the cache from the file
            m_db.Plants.TryGetBySerial("S1").Name = "Changed";
            m_db.Plants.TryGet("GW1").Name = "Changed";

            // Both lookups still give "Home": changing a returned object does not change the
            // stored plant until it is saved.
            Assert.Equal(("Home", "Home"), (m_db.Plants.TryGet("GW1").Name, m_db.Plants.TryGetBySerial("S1").Name));
        }

        [Fact]
        public void A_plant_read_by_serial_and_then_updated_or_removed_by_key_is_read_by_serial_as_stored()
        {
            m_db.Plants.AddOrUpdate(new Plant { GatewayId = "GW1", GatewaySerial = "S1", Name = "Home", WheType = eWheType.Velis });

            // Reading by serial first fills the serial lookup. The update by key must refresh that
            // entry, or the next read by serial would still return "Home".
            m_db.Plants.TryGetBySerial("S1");
            Assert.True(m_db.Plants.TryUpdate("GW1", x => x.Name = "Cottage"));
            Assert.Equal("Cottage", m_db.Plants.TryGetBySerial("S1").Name);

            // Removing by predicate must drop the serial entry as well, or the read below would
            // find a plant that no longer exists.
            m_db.Plants.RemoveWhere(x => x.GatewayId == "GW1");
            Assert.Null(m_db.Plants.TryGetBySerial("S1"));
        }

        [Fact]
        public void A_transaction_that_is_not_committed_leaves_nothing()
        {
            // Disposing without Commit discards both writes, even though they go through two
            // different repositories.
            using (m_db.BeginTransaction())
            {
                m_db.Plants.AddOrUpdate(new Plant { GatewayId = "GW1", GatewaySerial = "S1" });
                m_db.PlantData.AddOrUpdate(new PlantData { GatewayId = "GW1", Mode = eVelisPlantMode.Manual });
            }
            using (var t = m_db.BeginTransaction())
            {
                m_db.Plants.AddOrUpdate(new Plant { GatewayId = "GW2", GatewaySerial = "S2" });
                // Only this committed write is kept, so GW2 is the sole plant listed.
                t.Commit();
            }

            Assert.Null(m_db.Plants.TryGet("GW1"));
            Assert.Null(m_db.PlantData.TryGet("GW1"));
            Assert.Equal(new[] { "GW2" }, m_db.Plants.All().Select(x => x.GatewayId));
        }

        [Fact]
        public void The_login_of_the_last_sign_in_is_the_most_recent_and_SignOut_keeps_it_without_its_secrets()
        {
            // AuthService.SignIn: Logins.RemoveAll() then AddOrUpdate(the new login)
            m_db.Logins.RemoveAll();
            m_db.Logins.AddOrUpdate(new Login { UserName = "anna@example.com", Password = "a", AuthToken = "tok-a", AuthTokenObtainedOn = DateTime.UtcNow });
            // With a single stored login, that login is the most recent one.
            Assert.Equal("anna@example.com", m_db.Logins.TryGetMostRecent().UserName);
            m_db.Logins.RemoveAll();
            m_db.Logins.AddOrUpdate(new Login
            {
                UserName = "bob@example.com", Password = "b", AuthToken = "tok-b", AuthTokenObtainedOn = DateTime.UtcNow,
                PushNotificationsToken = "push", RegisteredForPushNotificationsOn = DateTime.UtcNow,
            });

            Login recent = m_db.Logins.TryGetMostRecent();
            Assert.Equal(("bob@example.com", "tok-b"), (recent.UserName, recent.AuthToken));
            // RememberMe holds for the login as just signed in, and must fail after SignOut.
            Assert.True(recent.RememberMe());

            // AuthService.SignOut
            m_db.Logins.SignOut();

            // Reopened to check that SignOut wrote to the file: the row and user name are kept
            // while the token, push token and their timestamps are cleared.
            _Reopened(db =>
            {
                Login kept = Assert.Single(db.Logins.All());
                Assert.Equal("bob@example.com", db.Logins.TryGetMostRecent().UserName);
                Assert.False(kept.RememberMe());
                Assert.True(string.IsNullOrEmpty(kept.AuthToken));
                Assert.Null(kept.AuthTokenObtainedOn);
                Assert.Null(kept.PushNotificationsToken);
                Assert.Null(kept.RegisteredForPushNotificationsOn);
            });
        }

        [Fact]
        public void A_weekly_plan_survives_its_json_column()
        {
            var plan = new WeeklyPlan();
            // AddShowers adds a count of showers at a time of day, and Add adds one entry that
            // carries its own temperature.
            plan[DayOfWeek.Monday].AddShowers(TimeSpan.FromHours(7), 2);
            plan[DayOfWeek.Monday].Add(new ScheduledShowers { TimeOfDay = new TimeSpan(21, 30, 0), Quantity = 1, Temperature = 45.5m });
            plan[DayOfWeek.Saturday].AddShowers(TimeSpan.FromHours(9), 3);
            // The plan goes into a single JSON column of the TimeProg row.
            m_db.TimeProgs.AddOrUpdate(new TimeProg { GatewayId = "GW1", WeeklyPlan = plan });

            _Reopened(db =>
            {
                WeeklyPlan read = db.TimeProgs.Get("GW1").WeeklyPlan;
                // Every day, including days with no showers, must compare equal after the round
                // trip.
                foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                    Assert.Equal(plan[day], read[day]);
                // The decimal temperature 45.5 must come back exact from the JSON.
                Assert.Equal(45.5m, read[DayOfWeek.Monday].Single(x => x.Quantity == 1).Temperature);
            });
        }

        [Fact]
        public void An_enum_value_with_several_names_is_stored_and_keyed_under_the_name_it_was_declared_with()
        {
            // eWheType.Velis is also WiFi, eCurrency.Euro also EUR, ePlantSettingId.MedHeatingRate also SlpHeatRate
            m_db.Plants.AddOrUpdate(new Plant { GatewayId = "GW1", GatewaySerial = "S1", WheType = eWheType.Velis, Currency = eCurrency.Euro });
            // The stored key combines the gateway id and the setting name, so the name written
            // here is also part of the key.
            m_db.PlantSettings.AddOrUpdate(new PlantSetting { GatewayId = "GW1", SettingId = ePlantSettingId.MedHeatingRate, Value = 20m });

            // A raw connection bypasses the repositories to read the text exactly as stored in the
            // columns.
            using (var connection = TestContainer.Resolve<ISQLiteConnectionFactory>().Create())
            {
                StoredPlant plant = connection.Find<StoredPlant>("GW1");
                // The names as declared, not the aliases WiFi and EUR.
                Assert.Equal(("Velis", "Euro"), (plant.WheType, plant.Currency));
                // The key "GW1|MedHeatingRate" finds the row only if the setting was keyed under
                // the declared name rather than SlpHeatRate.
                Assert.Equal("MedHeatingRate", connection.Find<StoredPlantSetting>("GW1|MedHeatingRate").SettingId);
            }
        }

        /// <summary>The columns of a stored plant and setting as the file holds them.</summary>
        [Table("Plants")]
        public class StoredPlant
        {
            /// <summary>
            /// Maps the Plants table with only the columns this test reads, all as text, so an enum
            /// stored as a name reads back as that string.
            /// </summary>
            [PrimaryKey]
            public string GatewayId { get; set; }
            public string WheType { get; set; }
            public string Currency { get; set; }
        }

        [Table("PlantSettings")]
        public class StoredPlantSetting
        {
            /// <summary>
            /// The primary key is the composite "gateway|setting" string.
            /// </summary>
            [PrimaryKey]
            public string Key { get; set; }
            public string SettingId { get; set; }
        }
    }
}
