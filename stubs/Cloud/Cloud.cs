// A stand-in for the maker's cloud: its accounts, their plants and the calls of the app on them (see CloudServer for how
// the phone reaches it). The state lives in cloud.json in the cloud's folder, written by whoever starts it (the README's
// example, a test), read at its start and kept up to date as the app changes it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using JsonGen;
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
    }

    public class CloudState
    {
        /// <summary>The oldest app version the cloud still serves</summary>
        public string MinimumAppVersion { get; set; } = "0.0";
        /// <summary>By user name</summary>
        public Dictionary<string, CloudAccount> Accounts { get; set; } = new Dictionary<string, CloudAccount>(StringComparer.OrdinalIgnoreCase);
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
            m_routes = new List<(string, Regex, Func<CloudRequest, Match, (int, string)>)>
            {
                ("GET", new Regex("^/api/mobileApp/checkVersion/(\\w+)/([\\d.]+)$"), _CheckVersion),
                ("POST", new Regex("^/api/v2/accounts/login$"), _Login),
                ("POST", new Regex("^/api/v2/accounts/acceptGdprTermsAndConds$"), (r, m) => _Account(r, a => a.Account.AcceptTermsAndCondsOfGdpr = true)),
                ("POST", new Regex("^/api/mobileApp/register$"), (r, m) => _Account(r, a => _Register(a, m_json.FromJsonString<MobileAppRegistrationDTO>(r.Body)))),
                ("GET", new Regex("^/api/v2/velis/plants$"), (r, m) => _Read(r, a => a.Plants.Select(p => p.Plant).ToList())),
                ("GET", new Regex("^/api/v2/remote/plants/(\\w+)/gatewayInfo$"), (r, m) => _Plant(r, m, p => new GatewayInfoDTO { IsOnline = p.IsOnline })),
                ("GET", new Regex("^/api/v2/velis/plantData/(\\w+)$"), (r, m) => _Plant(r, m, p => p.PlantData)),
                ("GET", new Regex("^/api/v2/velis/sePlantData/(\\w+)$"), (r, m) => _Plant(r, m, p => p.SePlantData)),
                ("GET", new Regex("^/api/v2/velis/medPlantData/(\\w+)$"), (r, m) => _Plant(r, m, p => p.MedPlantData)),
                ("GET", new Regex("^/api/v2/velis/slpPlantData/(\\w+)$"), (r, m) => _Plant(r, m, p => p.SlpPlantData)),
            };
        }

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

        /// <summary>Reads from one plant of the caller's (the gateway id of the path's first group): 404 where it has nothing to read</summary>
        private (int, string) _Plant<T>(CloudRequest request, Match match, Func<CloudPlant, T> read) where T : class
        {
            var account = _Caller(request);
            var plant = account?.Plants.FirstOrDefault(x => string.Equals(x.Plant.GatewayId, match.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
            var value = plant == null ? null : read(plant);
            return account == null ? (401, string.Empty) : value == null ? (404, string.Empty) : (200, m_json.ToJsonString(value));
        }

        private void _Save()
        {
            File.WriteAllText(m_file, JsonConvert.SerializeObject(m_state, ms_fileSettings));
        }
    }
}
