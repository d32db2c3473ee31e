/*
 * Converts between the app's in-memory entities and the flat record types stored in SQLite. There
 * is one pair of Map overloads per entity; each copies fields from the source onto a
 * caller-supplied destination and returns that destination. Nested objects, such as a plant's
 * location or a login's country bounds, are flattened into prefixed columns when saving and
 * rebuilt when loading. Where a field cannot be stored as it is, the Map overload ends by calling
 * the private _CustomMap overload with the same argument types. That step converts durations to
 * minutes, timestamps to ticks, weekly plans to JSON, decimal lists to delimited text and login
 * credentials to encrypted Base64. The two injected services are the only shared state, and they
 * must be injected before any mapping that reaches the crypto or JSON steps.
 */
using System;
using QuanoLin.Mobile.Entities.Cryptography;
using QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using UtilsLite.Serialization;
using System.Linq;
using UtilsLite.Extensions;
using System.Text;
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure
{
    /// <summary>
    /// Keeps no state between calls apart from the two injected services. Every Map overload writes
    /// to its destination without checking it, so the destination must be non-null. A null source
    /// returns null and leaves the destination untouched.
    /// </summary>
    public class SqlObjMapperImpl: DiagnosableObject 
    {
		#region Members
        /// <summary>
        /// Used only by the two Login mappings: encryption when a LoginRecord is written,
        /// decryption when one is read back.
        /// </summary>
        public readonly Injectable<ICryptoProvider> CryptoProvider = new Injectable<ICryptoProvider>();
        /// <summary>
        /// Read through Value by the TimeProg, SlpTimeProg, Scenario and SlpScenario mappings, each
        /// of which wraps it in a new weekly-plan converter per call, so it has to be injected
        /// before any of those run.
        /// </summary>
        public readonly Injectable<IJsonConverter> JsonConverter = new Injectable<IJsonConverter>();
		#endregion Members

		#region Methods                                             
		/// <summary>
		/// Copies the plant state field by field. The two TimeSpan fields, RemainingTime and
		/// TimeP1, are not assigned here; the _CustomMap call at the end stores them as whole
		/// minutes.
		/// </summary>
		public PlantDataRecord Map(PlantData source, PlantDataRecord destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.On = source.On; 
			destination.EcoActive = source.EcoActive; 
			destination.AvailableShowers = source.AvailableShowers; 
			destination.RequestedShowers = source.RequestedShowers; 
			destination.MaxRequestableShowers = source.MaxRequestableShowers; 
			destination.MaxAvailableShowers = source.MaxAvailableShowers; 
			destination.WaterTemperature = source.WaterTemperature; 
			destination.Mode = source.Mode; 
			destination.State = source.State; 
			destination.ShowersP1 = source.ShowersP1; 
			destination.ProcessedRequestedShowers = source.ProcessedRequestedShowers; 
			destination.LastUpdate = source.LastUpdate; 
			_CustomMap(source, destination);
			return destination;
		}

		/// <summary>
		/// Reverse of the record mapping above. _CustomMap turns the stored minute counts back into
		/// TimeSpan values, so any seconds dropped on saving stay lost.
		/// </summary>
		public PlantData Map(PlantDataRecord source, PlantData destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.On = source.On; 
			destination.EcoActive = source.EcoActive; 
			destination.AvailableShowers = source.AvailableShowers; 
			destination.RequestedShowers = source.RequestedShowers; 
			destination.MaxRequestableShowers = source.MaxRequestableShowers; 
			destination.MaxAvailableShowers = source.MaxAvailableShowers; 
			destination.WaterTemperature = source.WaterTemperature; 
			destination.Mode = source.Mode; 
			destination.State = source.State; 
			destination.ShowersP1 = source.ShowersP1; 
			destination.LastUpdate = source.LastUpdate; 
			destination.ProcessedRequestedShowers = source.ProcessedRequestedShowers; 
			_CustomMap(source, destination); 
			return destination;
		}

		/// <summary>
		/// Has no _CustomMap step, because each field is assigned directly. A new field that needs
		/// conversion would need its own _CustomMap overload called from here and from the reverse
		/// mapping.
		/// </summary>
		public SePlantDataRecord Map(SePlantData source, SePlantDataRecord destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.On = source.On; 
			destination.RequestedTemperature = source.RequestedTemperature; 
			destination.BoostRequestedTemperature = source.BoostRequestedTemperature; 
			destination.WaterTemperature = source.WaterTemperature; 
			destination.Mode = source.Mode; 
			destination.ProcessedRequestedTemperature = source.ProcessedRequestedTemperature; 
			destination.AntilegionellaRunning = source.AntilegionellaRunning; 
			destination.HeatRequest = source.HeatRequest; 
			destination.AvailableShowers = source.AvailableShowers; 
			destination.LastUpdate = source.LastUpdate; 
			return destination;
		}

		/// <summary>
		/// Mirrors the record mapping above with the same direct assignments. A field added to only
		/// one direction is lost on a save-and-load round trip.
		/// </summary>
		public SePlantData Map(SePlantDataRecord source, SePlantData destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.On = source.On; 
			destination.WaterTemperature = source.WaterTemperature; 
			destination.Mode = source.Mode; 
			destination.ProcessedRequestedTemperature = source.ProcessedRequestedTemperature; 
			destination.RequestedTemperature = source.RequestedTemperature; 
			destination.BoostRequestedTemperature = source.BoostRequestedTemperature; 
			destination.AntilegionellaRunning = source.AntilegionellaRunning; 
			destination.HeatRequest = source.HeatRequest; 
			destination.AvailableShowers = source.AvailableShowers; 
			destination.LastUpdate = source.LastUpdate; 
			return destination;
		}

		/// <summary>
		/// Like the Se mapping, every field is assigned directly, including HolidayUntil, so the
		/// entity's form of each value is the stored form.
		/// </summary>
		public SlpPlantDataRecord Map(SlpPlantData source, SlpPlantDataRecord destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.On = source.On; 
			destination.ComfortTemperature = source.ComfortTemperature; 
			destination.ReducedTemperature = source.ReducedTemperature; 
			destination.ProcessedRequestedTemperature = source.ProcessedRequestedTemperature; 
			destination.WaterTemperature = source.WaterTemperature; 
			destination.PlantMode = source.PlantMode; 
			destination.OperativeMode = source.OperativeMode; 
			destination.BoostOn = source.BoostOn; 
			destination.HolidayUntil = source.HolidayUntil; 
			destination.HpState = source.HpState; 
			destination.LastUpdate = source.LastUpdate; 
			return destination;
		}

		/// <summary>
		/// Reverse of the Slp record mapping, again with no custom step.
		/// </summary>
		public SlpPlantData Map(SlpPlantDataRecord source, SlpPlantData destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.On = source.On; 
			destination.BoostOn = source.BoostOn; 
			destination.WaterTemperature = source.WaterTemperature; 
			destination.ComfortTemperature = source.ComfortTemperature; 
			destination.ReducedTemperature = source.ReducedTemperature; 
			destination.ProcessedRequestedTemperature = source.ProcessedRequestedTemperature; 
			destination.PlantMode = source.PlantMode; 
			destination.OperativeMode = source.OperativeMode; 
			destination.HpState = source.HpState; 
			destination.HolidayUntil = source.HolidayUntil; 
			destination.LastUpdate = source.LastUpdate; 
			return destination;
		}

		/// <summary>
		/// Same pattern as the plant data mapping, but only RemainingTime needs converting to
		/// minutes in _CustomMap.
		/// </summary>
		public MedPlantDataRecord Map(MedPlantData source, MedPlantDataRecord destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.On = source.On; 
			destination.RequestedTemperature = source.RequestedTemperature; 
			destination.WaterTemperature = source.WaterTemperature; 
			destination.Mode = source.Mode; 
			destination.ProcessedRequestedTemperature = source.ProcessedRequestedTemperature; 
			destination.AntilegionellaRunning = source.AntilegionellaRunning; 
			destination.HeatRequest = source.HeatRequest; 
			destination.EcoActive = source.EcoActive; 
			destination.AvailableShowers = source.AvailableShowers; 
			destination.PowerOptionOn = source.PowerOptionOn; 
			destination.LastUpdate = source.LastUpdate; 
			_CustomMap(source, destination);
			return destination;
		}

		/// <summary>
		/// Reverse direction; _CustomMap rebuilds RemainingTime as a TimeSpan from the stored
		/// minute count.
		/// </summary>
		public MedPlantData Map(MedPlantDataRecord source, MedPlantData destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.On = source.On; 
			destination.WaterTemperature = source.WaterTemperature; 
			destination.Mode = source.Mode; 
			destination.ProcessedRequestedTemperature = source.ProcessedRequestedTemperature; 
			destination.RequestedTemperature = source.RequestedTemperature; 
			destination.AntilegionellaRunning = source.AntilegionellaRunning; 
			destination.HeatRequest = source.HeatRequest; 
			destination.EcoActive = source.EcoActive; 
			destination.AvailableShowers = source.AvailableShowers; 
			destination.PowerOptionOn = source.PowerOptionOn; 
			destination.LastUpdate = source.LastUpdate; 
			_CustomMap(source, destination); 
			return destination;
		}

		/// <summary>
		/// Copies UserName, Password and AuthToken as plain text first. _CustomMap then overwrites
		/// those three with encrypted values, so it must stay the last step or the plaintext would
		/// be stored.
		/// </summary>
		public LoginRecord Map(Login source, LoginRecord destination)
		{    
			if (source == null) return null;
			destination.UserName = source.UserName; 
			destination.Password = source.Password; 
			destination.FirstName = source.FirstName; 
			destination.LastName = source.LastName; 
			destination.CountryCode = source.CountryCode; 
			destination.AcceptTermsAndCondsOfGdpr = source.AcceptTermsAndCondsOfGdpr; 
			destination.RegisteredForPushNotificationsOn = source.RegisteredForPushNotificationsOn; 
			destination.PushNotificationsToken = source.PushNotificationsToken; 
			// Country bounds are flattened into the CountryBounds_ columns only when present. When
			// CountryBounds is null, the destination's existing CountryBounds_ values are left as
			// they were, so a reused record keeps its previous bounds.
			if (source.CountryBounds != null) destination.CountryBounds_CountryCode = source.CountryBounds.CountryCode; 
			if (source.CountryBounds != null) destination.CountryBounds_NeLatitude = source.CountryBounds.NeLatitude; 
			if (source.CountryBounds != null) destination.CountryBounds_NeLongitude = source.CountryBounds.NeLongitude; 
			if (source.CountryBounds != null) destination.CountryBounds_SwLatitude = source.CountryBounds.SwLatitude; 
			if (source.CountryBounds != null) destination.CountryBounds_SwLongitude = source.CountryBounds.SwLongitude; 
			if (source.CountryBounds != null) destination.CountryBounds_MarkerLatitude = source.CountryBounds.MarkerLatitude; 
			if (source.CountryBounds != null) destination.CountryBounds_MarkerLongitude = source.CountryBounds.MarkerLongitude; 
			destination.AuthToken = source.AuthToken; 
			destination.AuthTokenObtainedOn = source.AuthTokenObtainedOn; 
			destination.LastUpdate = source.LastUpdate; 
			_CustomMap(source, destination); 
			return destination;
		}

		/// <summary>
		/// Copies the stored credential columns, which are still encrypted, and leaves _CustomMap
		/// to replace them with decrypted text at the end.
		/// </summary>
		public Login Map(LoginRecord source, Login destination)
		{    
			if (source == null) return null;
			destination.UserName = source.UserName; 
			destination.Password = source.Password; 
			destination.FirstName = source.FirstName; 
			destination.LastName = source.LastName; 
			destination.CountryCode = source.CountryCode; 
			// Reuses the existing CountryBounds object or creates one, so after this mapping
			// CountryBounds is never null, even if every stored bounds column is empty.
			destination.CountryBounds = destination.CountryBounds ?? new GmapsCountryBounds(); 
			destination.CountryBounds.CountryCode = source.CountryBounds_CountryCode; 
			destination.CountryBounds.NeLatitude = source.CountryBounds_NeLatitude; 
			destination.CountryBounds.NeLongitude = source.CountryBounds_NeLongitude; 
			destination.CountryBounds.SwLatitude = source.CountryBounds_SwLatitude; 
			destination.CountryBounds.SwLongitude = source.CountryBounds_SwLongitude; 
			destination.CountryBounds.MarkerLatitude = source.CountryBounds_MarkerLatitude; 
			destination.CountryBounds.MarkerLongitude = source.CountryBounds_MarkerLongitude; 
			destination.AcceptTermsAndCondsOfGdpr = source.AcceptTermsAndCondsOfGdpr; 
			destination.LastUpdate = source.LastUpdate; 
			destination.RegisteredForPushNotificationsOn = source.RegisteredForPushNotificationsOn; 
			destination.AuthToken = source.AuthToken; 
			destination.AuthTokenObtainedOn = source.AuthTokenObtainedOn; 
			destination.PushNotificationsToken = source.PushNotificationsToken; 
			_CustomMap(source, destination); 
			return destination;
		}

		/// <summary>
		/// Flattens Location into the Location_ columns only when it is non-null. _CustomMap then
		/// records in LocationSpecified whether a location was present.
		/// </summary>
		public PlantRecord Map(Plant source, PlantRecord destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.GatewaySerial = source.GatewaySerial; 
			destination.Name = source.Name; 
			destination.Owner = source.Owner; 
			if (source.Location != null) destination.Location_CountryCode = source.Location.CountryCode; 
			if (source.Location != null) destination.Location_Address = source.Location.Address; 
			if (source.Location != null) destination.Location_CityName = source.Location.CityName; 
			if (source.Location != null) destination.Location_CityId = source.Location.CityId; 
			if (source.Location != null) destination.Location_Admin1Name = source.Location.Admin1Name; 
			if (source.Location != null) destination.Location_Admin1Id = source.Location.Admin1Id; 
			if (source.Location != null) destination.Location_Admin2Name = source.Location.Admin2Name; 
			if (source.Location != null) destination.Location_Admin2Id = source.Location.Admin2Id; 
			if (source.Location != null) destination.Location_PostalCode = source.Location.PostalCode; 
			if (source.Location != null) destination.Location_Latitude = source.Location.Latitude; 
			if (source.Location != null) destination.Location_Longitude = source.Location.Longitude; 
			destination.NotifyOnErrors = source.NotifyOnErrors; 
			destination.NotifyOnReadyShowers = source.NotifyOnReadyShowers; 
			destination.NotifyOnCondensateTankFull = source.NotifyOnCondensateTankFull; 
			destination.UtcOffset = source.UtcOffset; 
			destination.IsHpSystem = source.IsHpSystem; 
			destination.WheType = source.WheType; 
			destination.ElectricityCost = source.ElectricityCost; 
			destination.Currency = source.Currency; 
			destination.WheModelType = source.WheModelType;
			destination.IsOffline48H = source.IsOffline48H;
			destination.CommunicationState = source.CommunicationState; 
			destination.LastUpdate = source.LastUpdate; 
			_CustomMap(source, destination);
			return destination;
		}

		/// <summary>
		/// Has no _CustomMap step, so LocationSpecified is never read. Location is always reused or
		/// created and then filled from the Location_ columns, which gives a non-null Location even
		/// for a plant saved without one.
		/// </summary>
		public Plant Map(PlantRecord source, Plant destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.Name = source.Name; 
			destination.GatewaySerial = source.GatewaySerial; 
			destination.LastUpdate = source.LastUpdate; 
			destination.Owner = source.Owner; 
			destination.Location = destination.Location ?? new Location(); 
			destination.Location.CountryCode = source.Location_CountryCode; 
			destination.Location.Address = source.Location_Address; 
			destination.Location.CityName = source.Location_CityName; 
			destination.Location.CityId = source.Location_CityId; 
			destination.Location.Admin1Name = source.Location_Admin1Name; 
			destination.Location.Admin1Id = source.Location_Admin1Id; 
			destination.Location.Admin2Name = source.Location_Admin2Name; 
			destination.Location.Admin2Id = source.Location_Admin2Id; 
			destination.Location.PostalCode = source.Location_PostalCode; 
			destination.Location.Latitude = source.Location_Latitude; 
			destination.Location.Longitude = source.Location_Longitude; 
			destination.NotifyOnErrors = source.NotifyOnErrors; 
			destination.NotifyOnReadyShowers = source.NotifyOnReadyShowers; 
			destination.NotifyOnCondensateTankFull = source.NotifyOnCondensateTankFull; 
			destination.UtcOffset = source.UtcOffset; 
			destination.IsHpSystem = source.IsHpSystem; 
			destination.WheType = source.WheType; 
			destination.ElectricityCost = source.ElectricityCost; 
			destination.Currency = source.Currency; 
			destination.WheModelType = source.WheModelType;
			destination.IsOffline48H = source.IsOffline48H;
			destination.CommunicationState = source.CommunicationState; 
			return destination; 
		}

		/// <summary>
		/// Copies the fault fields directly; _CustomMap rebuilds the timestamp from the stored tick
		/// count.
		/// </summary>
		public BusError Map(BusErrorRecord source, BusError destination)
		{    
			if (source == null) return null;
			destination.Key = source.Key; 
			destination.LastUpdate = source.LastUpdate; 
			destination.GatewayId = source.GatewayId; 
			destination.FaultIndex = source.FaultIndex; 
			destination.Multiplicity = source.Multiplicity; 
			destination.FaultCode = source.FaultCode; 
			destination.Priority = source.Priority; 
			destination.ErrorDescription = source.ErrorDescription; 
			destination.IsResettable = source.IsResettable; 
			destination.IsBlocking = source.IsBlocking; 
			_CustomMap(source, destination); 
			return destination;
		}

		/// <summary>
		/// Stores the fault fields directly; _CustomMap writes the UtcTimestamp DateTime as its
		/// tick count.
		/// </summary>
		public BusErrorRecord Map(BusError source, BusErrorRecord destination)
		{    
			if (source == null) return null;
			destination.Key = source.Key; 
			destination.GatewayId = source.GatewayId; 
			destination.FaultIndex = source.FaultIndex; 
			destination.Multiplicity = source.Multiplicity; 
			destination.FaultCode = source.FaultCode; 
			destination.Priority = source.Priority; 
			destination.ErrorDescription = source.ErrorDescription; 
			destination.IsResettable = source.IsResettable; 
			destination.IsBlocking = source.IsBlocking; 
			destination.LastUpdate = source.LastUpdate; 
			_CustomMap(source, destination); 
			return destination;
		}

		/// <summary>
		/// Only GatewayId and LastUpdate are plain columns. _CustomMap stores the weekly plan as a
		/// JSON string, so this mapping needs JsonConverter injected.
		/// </summary>
		public TimeProgRecord Map(TimeProg source, TimeProgRecord destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.LastUpdate = source.LastUpdate; 
			_CustomMap(source, destination);
			return destination;
		}

		/// <summary>
		/// Parses the weekly plan back from its JSON column in _CustomMap, using the same converter
		/// type that wrote it.
		/// </summary>
		public TimeProg Map(TimeProgRecord source, TimeProg destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.LastUpdate = source.LastUpdate; 
			_CustomMap(source, destination); 
			return destination;
		}

		/// <summary>
		/// Same shape as the TimeProg mapping, but both directions of this pair use
		/// SlpWeeklyPlanJsonConverter, so the text written here is read back by that same converter
		/// type.
		/// </summary>
		public SlpTimeProgRecord Map(SlpTimeProg source, SlpTimeProgRecord destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.LastUpdate = source.LastUpdate; 
			_CustomMap(source, destination);
			return destination;
		}

		/// <summary>
		/// Reverse of the Slp time program mapping; the weekly plan is parsed from JSON in
		/// _CustomMap.
		/// </summary>
		public SlpTimeProg Map(SlpTimeProgRecord source, SlpTimeProg destination)
		{    
			if (source == null) return null;
			destination.LastUpdate = source.LastUpdate; 
			destination.GatewayId = source.GatewayId; 
			_CustomMap(source, destination); 
			return destination;
		}

		/// <summary>
		/// Copies the name, user-defined flag and hash directly, then stores the scenario's weekly
		/// plan as JSON through the same converter type used for TimeProg.
		/// </summary>
		public ScenarioRecord Map(Scenario source, ScenarioRecord destination)
		{    
			if (source == null) return null;
			destination.Name = source.Name; 
			destination.UserDefined = source.UserDefined; 
			destination.Hash = source.Hash; 
			destination.LastUpdate = source.LastUpdate; 
			_CustomMap(source, destination);
			return destination;
		}

		public Scenario Map(ScenarioRecord source, Scenario destination)
		{    
			if (source == null) return null;
			destination.Name = source.Name; 
			destination.LastUpdate = source.LastUpdate; 
			destination.UserDefined = source.UserDefined; 
			destination.Hash = source.Hash; 
			_CustomMap(source, destination); 
			return destination;
		}

		/// <summary>
		/// Slp counterpart of the scenario mapping; its weekly plan goes through
		/// SlpWeeklyPlanJsonConverter instead.
		/// </summary>
		public SlpScenarioRecord Map(SlpScenario source, SlpScenarioRecord destination)
		{    
			if (source == null) return null;
			destination.Name = source.Name; 
			destination.UserDefined = source.UserDefined;
			destination.Hash = source.Hash; 
			destination.LastUpdate = source.LastUpdate; 
			_CustomMap(source, destination);
			return destination;
		}

		public SlpScenario Map(SlpScenarioRecord source, SlpScenario destination)
		{    
			if (source == null) return null;
			destination.Name = source.Name; 
			destination.LastUpdate = source.LastUpdate;
			destination.UserDefined = source.UserDefined;
			destination.Hash = source.Hash; 
			_CustomMap(source, destination); 
			return destination;
		}

		/// <summary>
		/// Copies the key and the scalar sequence fields. _CustomMap parses the Y values from their
		/// delimited text column.
		/// </summary>
		public Sequence Map(SequenceRecord source, Sequence destination)
		{    
			if (source == null) return null;
			destination.Key = source.Key; 
			destination.LastUpdate = source.LastUpdate; 
			destination.GatewayId = source.GatewayId; 
			destination.Kind = source.Kind; 
			destination.Period = source.Period; 
            destination.FirstXValue = source.FirstXValue; 
			_CustomMap(source, destination); 
			return destination;
		}

		/// <summary>
		/// Writes the scalar sequence fields; _CustomMap flattens the Y value list into
		/// YValuesAsCsv.
		/// </summary>
		public SequenceRecord Map(Sequence source, SequenceRecord destination)
		{    
			if (source == null) return null;
			destination.Key = source.Key; 
			destination.GatewayId = source.GatewayId; 
			destination.Period = source.Period; 
			destination.Kind = source.Kind; 
			destination.FirstXValue = source.FirstXValue;
			destination.LastUpdate = source.LastUpdate; 
			_CustomMap(source, destination); 
			return destination;
		}

		/// <summary>
		/// Plain copy of the preference flag, with no custom step.
		/// </summary>
		public PreferenceRecord Map(Preference source, PreferenceRecord destination)
		{    
			if (source == null) return null;
			destination.Id = source.Id; 
			destination.NeverShowMeteringDisclaimer = source.NeverShowMeteringDisclaimer; 
			destination.LastUpdate = source.LastUpdate; 
			return destination;
		}

		public Preference Map(PreferenceRecord source, Preference destination)
		{    
			if (source == null) return null;
			destination.Id = source.Id; 
			destination.LastUpdate = source.LastUpdate;
			destination.NeverShowMeteringDisclaimer = source.NeverShowMeteringDisclaimer; 
			return destination;
		}

		/// <summary>
		/// Direct copy of the step item, including its X and Y coordinates, with no custom step.
		/// </summary>
		public FuncStepItemRecord Map(FuncStepItem source, FuncStepItemRecord destination)
		{    
			if (source == null) return null;
			destination.Key = source.Key; 
			destination.GatewayId = source.GatewayId; 
			destination.Type = source.Type; 
			destination.X = source.X; 
			destination.Y = source.Y; 
			destination.LastUpdate = source.LastUpdate; 
			return destination;
		}

		public FuncStepItem Map(FuncStepItemRecord source, FuncStepItem destination)
		{    
			if (source == null) return null;
			destination.GatewayId = source.GatewayId; 
			destination.Type = source.Type; 
			destination.X = source.X; 
			destination.Y = source.Y; 
			destination.Key = source.Key; 
			destination.LastUpdate = source.LastUpdate; 
			return destination; 
		}

		/// <summary>
		/// The key, setting id and value are stored exactly as the entity holds them.
		/// </summary>
		public PlantSettingRecord Map(PlantSetting source, PlantSettingRecord destination)
		{    
			if (source == null) return null;
			destination.Key = source.Key; 
			destination.GatewayId = source.GatewayId; 
			destination.SettingId = source.SettingId; 
			destination.Value = source.Value; 
			destination.LastUpdate = source.LastUpdate; 
			return destination;
		}

		public PlantSetting Map(PlantSettingRecord source, PlantSetting destination)
		{    
			if (source == null) return null;
			destination.LastUpdate = source.LastUpdate; 
			destination.Key = source.Key; 
			destination.GatewayId = source.GatewayId; 
			destination.SettingId = source.SettingId; 
			destination.Value = source.Value; 
			return destination;
		}
		#endregion Methods
	
		#region Custom Methods
		/// <summary>
		/// Stores durations as whole minutes by truncating TotalMinutes. A RemainingTime of 2
		/// minutes 45 seconds gives 2.75, which is stored as 2. A negative span truncates toward
		/// zero, so -1.5 minutes becomes -1.
		/// </summary>
		private void _CustomMap(PlantData source, PlantDataRecord destination)
		{
			destination.RemainingTime = (int) source.RemainingTime.TotalMinutes;
			destination.TimeP1 = (int)source.TimeP1.TotalMinutes;
		}

		private void _CustomMap(PlantDataRecord source, PlantData destination)
		{
			// Rebuilds each TimeSpan from the stored minute count, so 2 becomes 00:02:00; seconds
			// dropped on saving are not recovered.
			destination.RemainingTime = TimeSpan.FromMinutes(source.RemainingTime);
			destination.TimeP1 = TimeSpan.FromMinutes(source.TimeP1);
		}

		private void _CustomMap(MedPlantData source, MedPlantDataRecord destination)
		{
			// Same truncation to whole minutes as for plant data, applied to the only duration
			// this entity has.
			destination.RemainingTime = (int)source.RemainingTime.TotalMinutes;
		}

		private void _CustomMap(MedPlantDataRecord source, MedPlantData destination)
		{
			// Turns the stored minute count back into a TimeSpan; any fraction of a minute was
			// already dropped on saving.
			destination.RemainingTime = TimeSpan.FromMinutes(source.RemainingTime);
		}
	
		/// <summary>
		/// Replaces the plaintext credentials copied by Map with their encrypted form. The reverse
		/// mapping Base64-decodes before decrypting, so EncryptText's result has to be Base64 text
		/// for a round trip to succeed.
		/// </summary>
		private void _CustomMap(Login source, LoginRecord destination)
		{
			destination.UserName = CryptoProviderHelper.EncryptText(CryptoProvider._, source.UserName);
			destination.Password = CryptoProviderHelper.EncryptText(CryptoProvider._, source.Password);
			destination.AuthToken = CryptoProviderHelper.EncryptText(CryptoProvider._, source.AuthToken);
		}
		
		private void _CustomMap(LoginRecord source, Login destination)
		{
			// Each credential is decrypted in its own try block, so a failure on one does not stop
			// the others. Failures are passed to ExceptionManager.Manage instead of being thrown
			// to the caller.
			try
			{
				// Reverses the write path: Base64 text to bytes, decrypt, then decode as UTF-8. A
				// null stored value makes FromBase64String throw, so it ends up in the catch
				// below.
				byte[] encUsr = Convert.FromBase64String(source.UserName);
				byte[] decUsr = CryptoProvider._.Decrypt(encUsr);
				destination.UserName = Encoding.UTF8.GetString(decUsr, 0, decUsr.Length);
			}
			catch (Exception e)
			{
				ExceptionManager.Manage(e, "Decrypting UserName");
				// A user name that cannot be decrypted is dropped rather than kept in its stored
				// form.
				destination.UserName = null;
			}

			try
			{
				byte[] encUsr = Convert.FromBase64String(source.Password);
				byte[] decUsr = CryptoProvider._.Decrypt(encUsr);
				destination.Password = Encoding.UTF8.GetString(decUsr, 0, decUsr.Length);
			}
			catch (Exception e) //the string probably is not encrypted, no need to decrypt it
			{
				ExceptionManager.Manage(e, "Decrypting Password");
				// Unlike the user name and the token, a password that fails to decrypt keeps the
				// stored text itself, so a value saved without encryption still loads.
				destination.Password = source.Password;
			}
			
			try
			{
				byte[] encAuthToken = Convert.FromBase64String(source.AuthToken);
				byte[] decAuthToken = CryptoProvider._.Decrypt(encAuthToken);
				destination.AuthToken = Encoding.UTF8.GetString(decAuthToken, 0, decAuthToken.Length);
			}
			catch (Exception e)
			{
				ExceptionManager.Manage(e, "Decrypting AuthToken");
				// A token that cannot be decrypted becomes null, the same as the user name.
				destination.AuthToken = null;
			}
		}

		private void _CustomMap(Plant source, PlantRecord destination)
		{
			// Records whether the plant had a location, because the Location_ columns are simply
			// left unset when Location is null.
			destination.LocationSpecified = source.Location != null;
		}

		private void _CustomMap(BusErrorRecord source, BusError destination)
		{
			// Rebuilds the timestamp from the stored ticks with DateTimeKind.Unspecified. The tick
			// value round-trips exactly, but a Kind of Utc set before saving comes back as
			// Unspecified.
			destination.UtcTimestamp = new DateTime(source.UtcTimestampAsInt64, DateTimeKind.Unspecified); 
		}

		private void _CustomMap(BusError source, BusErrorRecord destination)
		{
			// Stores the raw Ticks. Ticks carries no Kind, so only the clock value is kept.
			destination.UtcTimestampAsInt64 = source.UtcTimestamp.Ticks; 
		}

		private void _CustomMap(TimeProg source, TimeProgRecord destination)
		{
			// Builds a new converter around the injected JSON service on each call. The
			// ScenarioRecord mappings use the same converter type for their weekly plans.
			var weeklyPlanConv = new WeeklyPlanJsonConverter(JsonConverter.Value);
			destination.WeeklyPlan = weeklyPlanConv.ToJsonString(source.WeeklyPlan);
		}
	
		private void _CustomMap(TimeProgRecord source, TimeProg destination)
		{
			var weeklyPlanConv = new WeeklyPlanJsonConverter(JsonConverter.Value);
			// Parses the stored JSON back into a weekly plan with the converter type that wrote
			// it.
			destination.WeeklyPlan = weeklyPlanConv.FromJsonString(source.WeeklyPlan);
		}

		private void _CustomMap(SlpTimeProg source, SlpTimeProgRecord destination)
		{
			// Slp time programs serialize their weekly plan with the Slp converter, matching the
			// read side below.
			var weeklyPlanConv = new SlpWeeklyPlanJsonConverter(JsonConverter.Value);
			destination.WeeklyPlan = weeklyPlanConv.ToJsonString(source.WeeklyPlan);
		}

		private void _CustomMap(SlpTimeProgRecord source, SlpTimeProg destination)
		{
			var weeklyPlanConv = new SlpWeeklyPlanJsonConverter(JsonConverter.Value);
			// Reads the Slp weekly plan with SlpWeeklyPlanJsonConverter, the same type used when
			// it was written.
			destination.WeeklyPlan = weeklyPlanConv.FromJsonString(source.WeeklyPlan);
		}

		private void _CustomMap(Scenario source, ScenarioRecord destination)
		{
			var weeklyPlanConv = new WeeklyPlanJsonConverter(JsonConverter.Value);
			// Same serialization as for TimeProg, so scenario and time program plans share one
			// converter type.
			destination.WeeklyPlan = weeklyPlanConv.ToJsonString(source.WeeklyPlan);
		}

		private void _CustomMap(ScenarioRecord source, Scenario destination)
		{
			var weeklyPlanConv = new WeeklyPlanJsonConverter(JsonConverter.Value);
			// Parses the scenario's weekly plan with the converter type that wrote it.
			destination.WeeklyPlan = weeklyPlanConv.FromJsonString(source.WeeklyPlan);
		}

		private void _CustomMap(SlpScenario source, SlpScenarioRecord destination)
		{
			var weeklyPlanConv = new SlpWeeklyPlanJsonConverter(JsonConverter.Value);
			// Slp scenarios use the Slp converter, like Slp time programs.
			destination.WeeklyPlan = weeklyPlanConv.ToJsonString(source.WeeklyPlan);
		}

		private void _CustomMap(SlpScenarioRecord source, SlpScenario destination)
		{
			var weeklyPlanConv = new SlpWeeklyPlanJsonConverter(JsonConverter.Value);
			// Reads the Slp scenario plan back with SlpWeeklyPlanJsonConverter.
			destination.WeeklyPlan = weeklyPlanConv.FromJsonString(source.WeeklyPlan);
		}

		private void _CustomMap(SequenceRecord source, Sequence destination)
		{
			// Splits the stored text on ';' and parses each piece with the invariant culture, so
			// "1.5;2" becomes [1.5, 2] whatever the device locale. A malformed piece makes
			// decimal.Parse throw, and nothing here catches it.
			destination.YValues = source.YValuesAsCsv.FromCommaSeparatedString(';', s => decimal.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToList(); 
		}

		private void _CustomMap(Sequence source, SequenceRecord destination)
		{
			// Joins the Y values with ';' and formats each one with the invariant culture, so
			// [1.5, 2] becomes "1.5;2". The ';' separator stays distinct from a decimal comma, and
			// invariant formatting keeps '.' as the decimal point on any device.
			destination.YValuesAsCsv = source.YValues.ToCommaSeparatedString(";", d => d.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		#endregion Custom Methods
	}
}
