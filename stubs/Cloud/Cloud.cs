// A stand-in for the maker's cloud: its accounts, their plants and the calls of the app on them (see CloudServer for how
// the phone reaches it). The state lives in cloud.json in the cloud's folder, written by whoever starts it (the README's
// example, a test), read at its start and kept up to date as the app changes it: a write changes the state the call names,
// a read answers from it. The geonames and Google Places calls answer from the place list places.json beside it, and the
// diagnostics' FTP uploads go into its uploads folder (CloudFtp).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using BrineNex.Common.Communications.Models.Velis.TimeProg;
using QuanoLin.Mobile.Presentation.Places;
using Newtonsoft.Json;
using RemotePackedWeeklyPlanDTO = BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO;
using Newtonsoft.Json.Converters;
using JsonGen;
using UtilsLite;
using UtilsLite.Collections;
using UtilsLite.Serialization;

namespace QuanoLin.Cloud
{
    public class CloudAccount
    {
        public string Password { get; set; }
        public AccountDTO Account { get; set; }
        public List<string> Tokens { get; set; } = new List<string>();
        public List<MobileAppRegistrationDTO> MobileApps { get; set; } = new List<MobileAppRegistrationDTO>();
        /// <summary>The last session each device of the user started</summary>
        public List<NewMobileAppUserSessionDTO> Sessions { get; set; } = new List<NewMobileAppUserSessionDTO>();
        public List<CloudPlant> Plants { get; set; } = new List<CloudPlant>();
    }

    public class CloudPlant
    {
        public VelisPlantDTO Plant { get; set; }
        public bool IsOnline { get; set; } = true;
        /// <summary>The plant's state, in the model of its kind</summary>
        public PlantDataDTO PlantData { get; set; }
        public SePlantDataDTO SePlantData { get; set; }
        public MedPlantDataDTO MedPlantData { get; set; }
        public SlpPlantDataDTO SlpPlantData { get; set; }
        /// <summary>The settings of an Se, Med or Slp plant</summary>
        public Dictionary<ePlantSettingIdDTO, decimal> Settings { get; set; } = new Dictionary<ePlantSettingIdDTO, decimal>();
        public List<FuncStepItemDTO> FuncStepItems { get; set; } = new List<FuncStepItemDTO>();
        public List<BusErrorDTO> BusErrors { get; set; } = new List<BusErrorDTO>();
        /// <summary>The week programme of showers (Velis, Se, Med)</summary>
        public PackedWeeklyPlanDTO TimeProg { get; set; }
        /// <summary>The time programmes of an Slp plant, by programme</summary>
        public Dictionary<eProgIdDTO, RemotePackedWeeklyPlanDTO> RemoteTimeProgs { get; set; } = new Dictionary<eProgIdDTO, RemotePackedWeeklyPlanDTO>();
        /// <summary>The consumption series, of each kind and period</summary>
        public List<SequenceDTO> Reports { get; set; } = new List<SequenceDTO>();
    }

    /// <summary>A place of the place list (places.json): an address with its geonames and coordinates</summary>
    public class CloudPlace
    {
        public string Country { get; set; }
        public long Adm1 { get; set; }
        public string Adm1Name { get; set; }
        public long Adm2 { get; set; }
        public string Adm2Name { get; set; }
        public long City { get; set; }
        public string CityName { get; set; }
        public string Street { get; set; }
        public string StreetNo { get; set; }
        public string PostalCode { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
    }

    public class CloudPlaces
    {
        public List<CountryDTO> Countries { get; set; } = new List<CountryDTO>();
        public List<CloudPlace> Places { get; set; } = new List<CloudPlace>();
    }

    public class CloudState
    {
        /// <summary>The oldest app version the cloud still serves</summary>
        public string MinimumAppVersion { get; set; } = "0.0";
        /// <summary>By user name</summary>
        public Dictionary<string, CloudAccount> Accounts { get; set; } = new Dictionary<string, CloudAccount>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The gateways that have reached the cloud and that no account has registered yet</summary>
        public List<CloudPlant> Gateways { get; set; } = new List<CloudPlant>();
    }

    public class Cloud
    {
        private static readonly JsonSerializerSettings ms_fileSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            Converters = { new StringEnumConverter() },
            NullValueHandling = NullValueHandling.Ignore,
        };

        private readonly string m_file;
        private readonly IJsonConverter m_json = new JsonGen.JsonConverter();
        private readonly List<(string Method, Regex Path, Func<CloudRequest, Match, (int, string)> Answer)> m_routes;
        private readonly CloudState m_state;
        private readonly CloudPlaces m_places;

        /// <summary>The port of the FTP server of the diagnostics' uploads (CloudFtp), when it runs</summary>
        public int FtpPort { get; set; }

        public Cloud(string folder)
        {
            // the app's JSON converters, set up as MyApplication.OnCreate sets them up
            JsonParserRegistry.MapFactory.TryInitialize(new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 29));
            JsonSerializerRegistry.MapFactory.TryInitialize(new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 29));
            ArrayParserFactory.MapFactory.TryInitialize(new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 29));
            DictionaryParserFactory.MapFactory.TryInitialize(new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 29));
            QuanoLin.Mobile.JsonConvImpl.RegisterAll();
            m_file = Path.Combine(folder, "cloud.json");
            m_state = File.Exists(m_file) ? JsonConvert.DeserializeObject<CloudState>(File.ReadAllText(m_file), ms_fileSettings) : new CloudState();
            var places = Path.Combine(folder, "places.json");
            m_places = File.Exists(places) ? JsonConvert.DeserializeObject<CloudPlaces>(File.ReadAllText(places), ms_fileSettings) : new CloudPlaces();
            UploadsFolder = Path.Combine(folder, "uploads");
            m_routes = new List<(string, Regex, Func<CloudRequest, Match, (int, string)>)>
            {
                ("GET", new Regex("^/api/mobileApp/checkVersion/(\\w+)/([\\d.]+)$"), _CheckVersion),
                ("POST", new Regex("^/api/v2/accounts/login$"), _Login),
                ("POST", new Regex("^/api/v2/accounts/acceptGdprTermsAndConds$"), (r, m) => _Account(r, a => a.Account.AcceptTermsAndCondsOfGdpr = true)),
                ("POST", new Regex("^/api/mobileApp/register$"), (r, m) => _Account(r, a => _Register(a, m_json.FromJsonString<MobileAppRegistrationDTO>(r.Body)))),
                ("POST", new Regex("^/api/mobileApp/unregister$"), (r, m) => _Account(r, a => a.MobileApps.RemoveAll(x => x.CloudRegistrationId == m_json.FromJsonString<string>(r.Body)))),
                ("POST", new Regex("^/api/v2/accounts/newMobileAppUserSession$"), (r, m) => _Account(r, a => _Session(a, m_json.FromJsonString<NewMobileAppUserSessionDTO>(r.Body)))),
                ("GET", new Regex("^/api/v2/accounts/my$"), (r, m) => _Read(r, a => a.Account)),
                ("POST", new Regex("^/api/v2/accounts/my$"), _UpdateAccount),
                ("GET", new Regex("^/api/v2/velis/plants$"), (r, m) => _Read(r, a => a.Plants.Select(p => p.Plant).ToList())),
                ("GET", new Regex("^/api/v2/remote/plants/(\\w+)/gatewayInfo$"), (r, m) => _Plant(r, m, p => new GatewayInfoDTO { IsOnline = p.IsOnline })),
                ("GET", new Regex("^/api/v2/velis/plantData/(\\w+)$"), (r, m) => _Plant(r, m, p => p.PlantData)),
                ("GET", new Regex("^/api/v2/velis/sePlantData/(\\w+)$"), (r, m) => _Plant(r, m, p => p.SePlantData)),
                ("GET", new Regex("^/api/v2/velis/medPlantData/(\\w+)$"), (r, m) => _Plant(r, m, p => p.MedPlantData)),
                ("GET", new Regex("^/api/v2/velis/slpPlantData/(\\w+)$"), (r, m) => _Plant(r, m, p => p.SlpPlantData)),
                ("GET", new Regex("^/api/v2/velis/(?:se|med|slp)PlantData/(\\w+)/plantSettings$"), (r, m) => _Plant(r, m, p => p.Settings)),
                ("GET", new Regex("^/api/v2/velis/plants/(\\w+)/funcStepItems$"), (r, m) => _Plant(r, m, p => p.FuncStepItems)),
                ("GET", new Regex("^/api/v2/busErrors$"), (r, m) => _Plant(r, _Query(r, "gatewayId"), p => p.BusErrors)),
                ("POST", new Regex("^/api/v2/busErrors/reset$"), (r, m) => _Write<Null>(r, _Query(r, "gatewayId"), (p, x) => p.BusErrors.RemoveAll(e =>
                    e.FaultIndex.ToString() == _QueryValue(r, "faultIndex") && e.Multiplicity.ToString() == _QueryValue(r, "multiplicity")))),
                ("GET", new Regex("^/api/v2/velis/timeProgs/(\\w+)$"), (r, m) => _Plant(r, m, p => p.TimeProg ?? new PackedWeeklyPlanDTO { DailyPlans = new List<PackedDailyPlanDTO>() })),
                ("GET", new Regex("^/api/v2/remote/timeProgs/(\\w+)/(\\w+)$"), (r, m) => _Plant(r, m, p => p.RemoteTimeProgs.Where(x => x.Key == Enum.Parse<eProgIdDTO>(m.Groups[2].Value))
                    .ToDictionary(x => (QuanoLin.Mobile.Entities.eProgId)(int)x.Key, x => x.Value))),
                ("POST", new Regex("^/api/v2/remote/timeProgs/(\\w+)/(\\w+)$"), (r, m) => _Write<RemotePackedWeeklyPlanDTO>(r, m,
                    (p, x) => p.RemoteTimeProgs[Enum.Parse<eProgIdDTO>(m.Groups[2].Value)] = x)),
                ("GET", new Regex("^/api/v2/velis/reports/(\\w+)$"), (r, m) => _Plant(r, m, p => p.Reports.Where(x => _QueryValue(r, "usages").Split(',')
                    .Any(u => u.Length > 0 && (int)x.Kind == (int)Enum.Parse<eEnergyUsageDTO>(u))).ToList())),
                ("POST", new Regex("^/api/v2/velis/reports/(\\w+)/reset$"), (r, m) => _Write<Null>(r, m, (p, x) => p.Reports.ForEach(s => s.Values = s.Values.Select(v => 0m).ToList()))),
                ("DELETE", new Regex("^/api/v2/velis/plants/(\\w+)$"), (r, m) => _Write<Null>(r, m, (p, x) => _Caller(r).Plants.Remove(p))),
                ("GET", new Regex("^/api/geoname/countries$"), (r, m) => _Read(r, a => m_places.Countries)),
                ("GET", new Regex("^/api/geoname/admin1Divisions/(\\w+)$"), (r, m) => _Read(r, a => _Geonames(m_places.Places.Where(x => x.Country == m.Groups[1].Value), x => x.Adm1, x => x.Adm1Name, x => x.Adm2 != 0))),
                ("GET", new Regex("^/api/geoname/childDivisions/(\\d+)$"), (r, m) => _Read(r, a => _Geonames(m_places.Places.Where(x => x.Adm1.ToString() == m.Groups[1].Value && x.Adm2 != 0), x => x.Adm2, x => x.Adm2Name, x => true))),
                ("GET", new Regex("^/api/geoname/descendantCities/(\\d+)$"), (r, m) => _Read(r, a => _Geonames(m_places.Places.Where(x => x.Adm1.ToString() == m.Groups[1].Value || x.Adm2.ToString() == m.Groups[1].Value), x => x.City, x => x.CityName, x => false))),
                ("GET", new Regex("^/api/geoname/fromGpsCoords$"), _FromGpsCoords),
                ("GET", new Regex("^/maps/api/place/autocomplete/json$"), _Autocomplete),
                ("GET", new Regex("^/maps/api/place/details/json$"), _PlaceDetails),
                ("POST", new Regex("^/api/v2/gwRegistrations$"), _RegisterGateway),
                ("GET", new Regex("^/api/diagnostic/ftpSetup$"), _FtpSetup),
            };
            // the writes of the plant data of each kind, and of the plants' settings: each changes what it names
            _Post<bool>("velis/plantData/{gw}/switch", (p, x) => p.PlantData.On = x);
            _Post<ChangeValueDTO<int>>("velis/plantData/{gw}/mode", (p, x) => p.PlantData.Mode = x.NewValue);
            _Post<bool>("velis/plantData/{gw}/switchEco", (p, x) => p.PlantData.EcoActive = x);
            _Post<ChangeValueDTO<int>>("velis/plantData/{gw}/showers", (p, x) => p.PlantData.RequestedShowers = x.NewValue);
            _Post<bool>("velis/sePlantData/{gw}/switch", (p, x) => p.SePlantData.On = x);
            _Post<ChangeValueDTO<int>>("velis/sePlantData/{gw}/mode", (p, x) => p.SePlantData.Mode = x.NewValue);
            _Post<ChangeValueDTO<decimal>>("velis/sePlantData/{gw}/temperature", (p, x) => p.SePlantData.RequestedTemperature = x.NewValue);
            _Post<ChangeValueDTO<decimal>>("velis/sePlantData/{gw}/boostTemperature", (p, x) => p.SePlantData.BoostRequestedTemperature = x.NewValue);
            _Post<bool>("velis/medPlantData/{gw}/switch", (p, x) => p.MedPlantData.On = x);
            _Post<ChangeValueDTO<int>>("velis/medPlantData/{gw}/mode", (p, x) => p.MedPlantData.Mode = x.NewValue);
            _Post<ChangeMedTemperatureDTO>("velis/medPlantData/{gw}/temperature", (p, x) => p.MedPlantData.RequestedTemperature = x.NewValue);
            _Post<bool>("velis/medPlantData/{gw}/switchEco", (p, x) => p.MedPlantData.EcoActive = x);
            _Post<bool>("velis/medPlantData/{gw}/switchPowerOption", (p, x) => p.MedPlantData.PowerOptionOn = x);
            _Post<bool>("velis/slpPlantData/{gw}/switch", (p, x) => p.SlpPlantData.On = x);
            _Post<ChangeValueDTO<eSlpPlantModeDTO>>("velis/slpPlantData/{gw}/plantMode", (p, x) => p.SlpPlantData.PlantMode = x.NewValue);
            _Post<ChangeValueDTO<eSlpOperativeModeDTO>>("velis/slpPlantData/{gw}/operativeMode", (p, x) => p.SlpPlantData.OperativeMode = x.NewValue);
            _Post<ChangeValueDTO<ComfortAndReducedTempDTO>>("velis/slpPlantData/{gw}/temperatures", (p, x) =>
            {
                p.SlpPlantData.ComfortTemperature = x.NewValue.Comfort ?? p.SlpPlantData.ComfortTemperature;
                p.SlpPlantData.ReducedTemperature = x.NewValue.Reduced ?? p.SlpPlantData.ReducedTemperature;
            });
            _Post<bool>("velis/slpPlantData/{gw}/boost", (p, x) => p.SlpPlantData.BoostOn = x);
            _Post<ChangeValueDTO<DateTime?>>("velis/slpPlantData/{gw}/holiday", (p, x) => p.SlpPlantData.HolidayUntil = x.NewValue);
            _Post<Dictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>>>("velis/{kind}/{gw}/plantSettings", (p, x) =>
            {
                foreach (var setting in x)
                {
                    p.Settings[setting.Key] = setting.Value.NewValue;
                }
            });
            _Post<PackedWeeklyPlanDTO>("velis/timeProgs/{gw}", (p, x) => p.TimeProg = x);
            _Post<bool>("velis/plants/{gw}/notifyOnErrors", (p, x) => p.Plant.NotifyOnErrors = x);
            _Post<bool>("velis/plants/{gw}/notifyOnReadyShowers", (p, x) => p.Plant.NotifyOnReadyShowers = x);
            _Post<bool>("velis/plants/{gw}/notifyOnCondensateTankFull", (p, x) => p.Plant.NotifyOnCondensateTankFull = x);
            _Post<string>("velis/plants/{gw}/name", (p, x) => p.Plant.Name = x);
            _Post<RenamePlantEtcDTO>("velis/plants/{gw}/renameEtc", (p, x) =>
            {
                p.Plant.Name = x.Name;
                p.Plant.Location = p.Plant.Location ?? new LocationDTO();
                p.Plant.Location.Address = x.Street;
                p.Plant.Location.PostalCode = x.PostalCode;
            });
            _Post<ConsumptionsSettingsDTO>("velis/plants/{gw}/consumptionsSettings", (p, x) => p.Plant.ConsumptionsSettings = x);
            _Post<eGwResetTypeDTO>("velis/plants/{gw}/reset", _Reset);
            _Post<LocationDTO>("sites/{gw}", (p, x) => p.Plant.Location = x);
            _Post<GoogleMapsDataDTO>("sites/{gw}/gmaps", (p, x) => p.Plant.Location = _Location(x));
        }

        /// <summary>The folder the FTP server of the diagnostics writes the uploads into</summary>
        public string UploadsFolder { get; }

        /// <summary>Answers one request of the app: 404 where the cloud has no such call, 401 without a valid token</summary>
        public (int Status, string Body) Answer(CloudRequest request)
        {
            var path = request.Path.Split('?')[0];
            foreach (var route in m_routes.Where(x => x.Method == request.Method))
            {
                var match = route.Path.Match(path);
                if (match.Success)
                {
                    return route.Answer(request, match);
                }
            }
            return (404, string.Empty);
        }

        #region Accounts

        private (int, string) _CheckVersion(CloudRequest request, Match match)
        {
            return (200, m_json.ToJsonString(new Version(match.Groups[2].Value) >= new Version(m_state.MinimumAppVersion)));
        }

        private (int, string) _Login(CloudRequest request, Match match)
        {
            var login = m_json.FromJsonString<LoginRequestDTO>(request.Body);
            if (!m_state.Accounts.TryGetValue(login.UserName ?? string.Empty, out var account) || account.Password != login.Password)
            {
                return (401, string.Empty);
            }
            var token = Guid.NewGuid().ToString("N");
            account.Tokens.Add(token);
            _Save();
            return (200, m_json.ToJsonString(new LoginResultDTO_V2 { AuthToken = token, Account = account.Account }));
        }

        private static void _Register(CloudAccount account, MobileAppRegistrationDTO registration)
        {
            account.MobileApps.RemoveAll(x => x.DeviceUniqueId == registration.DeviceUniqueId);
            account.MobileApps.Add(registration);
        }

        private static void _Session(CloudAccount account, NewMobileAppUserSessionDTO session)
        {
            account.Sessions.RemoveAll(x => x.DeviceUuid == session.DeviceUuid);
            account.Sessions.Add(session);
        }

        /// <summary>The profile's changes (the members the request carries); a new password only with the old one, confirmed</summary>
        private (int, string) _UpdateAccount(CloudRequest request, Match match)
        {
            var changed = m_json.FromJsonString<AccountDTO>(request.Body);
            var account = _Caller(request);
            if (account != null && !string.IsNullOrEmpty(changed.NewPassword)
                && (changed.OldPassword != account.Password || changed.NewPassword != changed.ConfirmPassword))
            {
                return (400, string.Empty);
            }
            return _Account(request, a =>
            {
                a.Password = string.IsNullOrEmpty(changed.NewPassword) ? a.Password : changed.NewPassword;
                a.Account.FirstName = changed.FirstName ?? a.Account.FirstName;
                a.Account.LastName = changed.LastName ?? a.Account.LastName;
                a.Account.SecondaryEmail = changed.SecondaryEmail ?? a.Account.SecondaryEmail;
                a.Account.Phone = changed.Phone ?? a.Account.Phone;
                a.Account.MobilePhone = changed.MobilePhone ?? a.Account.MobilePhone;
                a.Account.CountryCode = changed.CountryCode ?? a.Account.CountryCode;
            });
        }

        /// <summary>The account of the request's token, or null</summary>
        private CloudAccount _Caller(CloudRequest request)
        {
            request.Headers.TryGetValue("ar.authToken", out var token);
            return m_state.Accounts.Values.FirstOrDefault(x => token != null && x.Tokens.Contains(token));
        }

        /// <summary>Reads from the caller's account</summary>
        private (int, string) _Read<T>(CloudRequest request, Func<CloudAccount, T> read)
        {
            var account = _Caller(request);
            return account == null ? (401, string.Empty) : (200, m_json.ToJsonString(read(account)));
        }

        /// <summary>Changes the caller's account and keeps the change</summary>
        private (int, string) _Account(CloudRequest request, Action<CloudAccount> change)
        {
            var account = _Caller(request);
            if (account == null)
            {
                return (401, string.Empty);
            }
            change(account);
            _Save();
            return (200, string.Empty);
        }

        #endregion

        #region Plants

        /// <summary>One plant of the caller's, by its gateway id: the path's first group</summary>
        private CloudPlant _PlantOf(CloudRequest request, Match match)
        {
            return _Caller(request)?.Plants.FirstOrDefault(x => string.Equals(x.Plant.GatewayId, match.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Reads from one plant of the caller's: 404 where it has nothing to read</summary>
        private (int, string) _Plant<T>(CloudRequest request, Match match, Func<CloudPlant, T> read) where T : class
        {
            var plant = _PlantOf(request, match);
            var value = plant == null ? null : read(plant);
            return _Caller(request) == null ? (401, string.Empty) : value == null ? (404, string.Empty) : (200, m_json.ToJsonString(value));
        }

        /// <summary>Changes one plant of the caller's with the request's body (and what its heater runs with) and keeps the change: 404 where the plant has no such part</summary>
        private (int, string) _Write<T>(CloudRequest request, Match match, Action<CloudPlant, T> change)
        {
            var plant = _PlantOf(request, match);
            if (_Caller(request) == null || plant == null)
            {
                return (_Caller(request) == null ? 401 : 404, string.Empty);
            }
            try
            {
                change(plant, typeof(T) == typeof(Null) ? default(T) : m_json.FromJsonString<T>(request.Body));
                // what the heater then runs with
                CloudHeater.Process(plant);
            }
            catch (NullReferenceException)
            {
                // the plant data of another kind than the call's
                return (404, string.Empty);
            }
            _Save();
            return (200, string.Empty);
        }

        /// <summary>A write under api/v2/ whose path names the plant's gateway ({gw}) and maybe the plant's kind ({kind})</summary>
        private void _Post<T>(string path, Action<CloudPlant, T> change)
        {
            var pattern = "^/api/v2/" + path.Replace("{gw}", "(\\w+)").Replace("{kind}", "\\w+") + "$";
            m_routes.Add(("POST", new Regex(pattern), (r, m) => _Write<T>(r, m, change)));
        }

        /// <summary>A value of the request's query, as its first group (a gateway id as a path's first group names it)</summary>
        private static Match _Query(CloudRequest request, string name)
        {
            return new Regex("[?&]" + name + "=([^&]*)").Match(request.Path);
        }

        private static string _QueryValue(CloudRequest request, string name)
        {
            return Uri.UnescapeDataString(_Query(request, name).Groups[1].Value.Replace('+', ' '));
        }

        /// <summary>A reset of the heater's memory (what it has counted); the hard one also drops the alarms and the schedules</summary>
        private static void _Reset(CloudPlant plant, eGwResetTypeDTO type)
        {
            plant.Reports.ForEach(x => x.Values = x.Values.Select(v => 0m).ToList());
            if (type == eGwResetTypeDTO.PlanctHardResetWithAlarmsAndSchedulesAndStatistics)
            {
                plant.BusErrors.Clear();
                plant.TimeProg = null;
                plant.RemoteTimeProgs.Clear();
            }
        }

        /// <summary>Adds a gateway that has reached the cloud to the caller's account, as the plant the request names</summary>
        private (int, string) _RegisterGateway(CloudRequest request, Match match)
        {
            var registration = m_json.FromJsonString<GwRegistrationRequestDTO>(request.Body);
            var gateway = m_state.Gateways.FirstOrDefault(x => string.Equals(x.Plant.GatewaySerial, registration.GatewaySerial?.Trim(), StringComparison.OrdinalIgnoreCase));
            if (_Caller(request) == null || gateway == null)
            {
                return (_Caller(request) == null ? 401 : 404, string.Empty);
            }
            return _Account(request, a =>
            {
                gateway.Plant.Name = registration.PlantName;
                gateway.Plant.Location = registration.Location;
                m_state.Gateways.Remove(gateway);
                a.Plants.Add(gateway);
            });
        }

        #endregion

        #region Places

        private static GeonameListDTO _Geonames(IEnumerable<CloudPlace> places, Func<CloudPlace, long> id, Func<CloudPlace, string> name, Func<CloudPlace, bool> hasChildren)
        {
            return new GeonameListDTO
            {
                Items = places.Where(x => id(x) != 0).GroupBy(id)
                              .Select(x => new GeonameDTO { Id = x.Key, Name = name(x.First()), HasChildren = x.Any(hasChildren) }).ToList()
            };
        }

        private CloudPlace _Nearest(double latitude, double longitude)
        {
            return m_places.Places.OrderBy(x => Math.Pow(x.Lat - latitude, 2) + Math.Pow(x.Lng - longitude, 2)).FirstOrDefault();
        }

        private (int, string) _FromGpsCoords(CloudRequest request, Match match)
        {
            var place = _Nearest(double.Parse(_QueryValue(request, "latitude"), CultureInfo.InvariantCulture),
                                 double.Parse(_QueryValue(request, "longitude"), CultureInfo.InvariantCulture));
            return _Read(request, a => place == null ? new ReverseGeocodingResultDTO() : new ReverseGeocodingResultDTO
            {
                CountryCode = place.Country, Admin1 = place.Adm1Name, Admin2 = place.Adm2Name, City = place.CityName,
                Street = place.Street, StreetNo = place.StreetNo, PostalCode = place.PostalCode
            });
        }

        /// <summary>The plant's location from the map's data, with the geonames of the nearest place of the list in its city</summary>
        private LocationDTO _Location(GoogleMapsDataDTO data)
        {
            var place = _Nearest(data.Latitude, data.Longitude);
            var known = place != null && place.Country == data.CountryCode && place.CityName == data.City;
            return new LocationDTO
            {
                CountryCode = data.CountryCode, Admin1Name = data.Adm1, Admin2Name = data.Adm2, CityName = data.City,
                Admin1Id = known ? place.Adm1 : 0, Admin2Id = known ? place.Adm2 : 0, CityId = known ? place.City : 0,
                Address = data.Street, PostalCode = data.PostalCode, Latitude = data.Latitude, Longitude = data.Longitude
            };
        }

        private static string _Address(CloudPlace place)
        {
            return (place.Street + " " + place.StreetNo).Trim() + ", " + place.PostalCode + " " + place.CityName + ", " + place.Country;
        }

        /// <summary>Google's suggestions: the places of the list whose address holds the typed text</summary>
        private (int, string) _Autocomplete(CloudRequest request, Match match)
        {
            // Only the input value of the query is read, so the key, language, location and
            // session token that Google's Place Autocomplete takes are ignored: a request without
            // a key gets results here, where Google answers REQUEST_DENIED, and every place whose
            // address contains the text comes back in list order, where Google gives at most five
            // predictions.
            var input = _QueryValue(request, "input").Trim();
            var found = m_places.Places.Select((x, i) => (Place: x, Id: "place-" + i))
                                       .Where(x => input.Length > 0 && _Address(x.Place).Contains(input, StringComparison.OrdinalIgnoreCase)).ToList();
            return (200, m_json.ToJsonString(new PlacesResponseDTO
            {
                Status = found.Count > 0 ? "OK" : "ZERO_RESULTS",
                Items = found.Select(x => new PlacesResponseDTO.ItemDTO
                {
                    Id = x.Id, PlaceId = x.Id, Reference = x.Id,
                    Formatting = new PlacesResponseDTO.ItemDTO.StructuredFormatting
                    {
                        Main = (x.Place.Street + " " + x.Place.StreetNo).Trim(), Secondary = x.Place.CityName + ", " + x.Place.Country
                    }
                }).ToList()
            }));
        }

        /// <summary>Google's details of one suggested place</summary>
        private (int, string) _PlaceDetails(CloudRequest request, Match match)
        {
            // The key is ignored here as well, where Google's Place Details answers REQUEST_DENIED
            // to a request without one.
            var id = _QueryValue(request, "placeid");
            var place = m_places.Places.Where((x, i) => "place-" + i == id).FirstOrDefault();
            if (place == null)
            {
                return (200, "{\"status\":\"NOT_FOUND\"}");
            }
            // Each component's short name is the same text as its long name here, where Google can
            // give a shorter short_name, such as a country's two-letter code.
            Func<string, string, PlaceDetailsResponseDTO.ResultDTO.AddressComponentDTO> component = (name, type) =>
                new PlaceDetailsResponseDTO.ResultDTO.AddressComponentDTO { LongName = name, ShortName = name, Types = new[] { type } };
            return (200, m_json.ToJsonString(new PlaceDetailsResponseDTO
            {
                Result = new PlaceDetailsResponseDTO.ResultDTO
                {
                    FormattedAddress = _Address(place),
                    Geometry = new PlaceDetailsResponseDTO.ResultDTO.GeometryDTO
                    {
                        Location = new PlaceDetailsResponseDTO.ResultDTO.GeometryDTO.LocationDTO { Latitude = place.Lat, Longitude = place.Lng }
                    },
                    AddressComponents = new[]
                    {
                        component(place.Street, "route"), component(place.StreetNo, "street_number"), component(place.CityName, "locality"),
                        component(place.Adm2Name, "administrative_area_level_2"), component(place.Adm1Name, "administrative_area_level_1"),
                        component(place.Country, "country"), component(place.PostalCode, "postal_code")
                    }.Where(x => !string.IsNullOrEmpty(x.LongName)).ToArray()
                }
            }));
        }

        #endregion

        /// <summary>The FTP server the diagnostics upload to: the caller's own folder in the uploads folder, signed in as anonymous with the user's name</summary>
        private (int, string) _FtpSetup(CloudRequest request, Match match)
        {
            var user = m_state.Accounts.FirstOrDefault(x => x.Value == _Caller(request)).Key;
            if (user == null || FtpPort == 0)
            {
                return (user == null ? 401 : 404, string.Empty);
            }
            var folder = Regex.Replace(user, "[^\\w.@-]", "_");
            Directory.CreateDirectory(Path.Combine(UploadsFolder, folder));
            return (200, m_json.ToJsonString(new FtpSetupDTO { HostName = "127.0.0.1", Port = FtpPort, UserName = "anonymous", Password = user, Folder = "/" + folder }));
        }

        private void _Save()
        {
            File.WriteAllText(m_file, JsonConvert.SerializeObject(m_state, ms_fileSettings));
        }
    }
}
