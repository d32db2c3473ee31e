using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace QuanoLin.Tests
{
    /// <summary>
    /// The first jobs as a person does them on the phone: the program started as a phone starts it (stubs/Phone, a process of
    /// its own, as MyApplication sets the app's container once per process), typed commands in, the printed screens out.
    /// </summary>
    public class PhoneJobTests : IDisposable
    {
        private readonly string m_dataFolder = Path.Combine(Path.GetTempPath(), "quanolin-phone-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(m_dataFolder))
            {
                Directory.Delete(m_dataFolder, true);
            }
        }

        [Fact]
        public void FirstStart_ReachesTheSignInScreen()
        {
            var screens = _Phone();

            Assert.StartsWith("== LoginActivity ==", screens.Last());
        }

        [Fact]
        public void SignIn_WithAnEmptyPassword_GivesTheAppsMessage()
        {
            var screens = _Phone("type textUsrLogin demo", "tap btn_Login");

            Assert.Contains("tvMessage TextView \"Enter your password.\"", screens.Last());
        }

        [Fact]
        public void DemoSignIn_ReachesTheMainScreenWithTheChosenPlantsHomePage()
        {
            var screens = _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Super Efficient");

            Assert.StartsWith("== ChoosePlantActivity ==", screens[screens.Length - 2]);
            Assert.StartsWith("== MainActivity ==", screens.Last());
            Assert.Contains("SeekBarPi SeekArc [50°]", screens.Last());
            Assert.Contains("MBB_Context TextView \"Home\"", screens.Last());
        }

        [Fact]
        public void Restart_AfterTheDemoSignIn_ShowsTheSignInScreenWithTheStoredUser()
        {
            _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Velis");

            var screens = _Phone();

            // the app keeps no password of a demo user (AuthService), so the launcher cannot sign it in by itself
            Assert.StartsWith("== LoginActivity ==", screens.Last());
            Assert.Contains("textUsrLogin EditText \"demo\"", screens.Last());
            Assert.Contains("textPwdLogin EditText \"\"", screens.Last());
        }

        [Fact]
        public void Restart_WithAStoredLogin_SignsInAgainAndLandsOnTheMainScreen()
        {
            // the cloud (stubs/Cloud) holds one account with one Velis plant; the phone's network settings point at it
            var cloudFolder = Directory.CreateDirectory(Path.Combine(m_dataFolder, "cloud")).FullName;
            File.WriteAllText(Path.Combine(cloudFolder, "cloud.json"), @"{ ""Accounts"": { ""anna@mail.example"": { ""Password"": ""secret"",
                ""Account"": { ""FirstName"": ""Anna"", ""AcceptTermsAndCondsOfGdpr"": true },
                ""Plants"": [ { ""Plant"": { ""gw"": ""F0AD4E012345"", ""sn"": ""SN-1"", ""name"": ""Home"", ""wheType"": ""Velis"", ""consumptionsSettings"": { ""currency"": ""Euro"" } },
                                ""PlantData"": { ""gw"": ""F0AD4E012345"", ""on"": true, ""mode"": 1, ""temp"": 55, ""avShw"": 3, ""maxReqShw"": 4 } } ] } } }");
            using (var cloud = new QuanoLin.Cloud.CloudServer(new QuanoLin.Cloud.Cloud(cloudFolder).Answer))
            {
                File.WriteAllText(Path.Combine(cloudFolder, "authority.pem"), cloud.AuthorityPem);
                m_network = (cloud.ProxyAddress, Path.Combine(cloudFolder, "authority.pem"));

                var first = _Phone("type textUsrLogin anna@mail.example", "type textPwdLogin secret", "tap btn_Login");
                var screens = _Phone("wait 2000");

                Assert.StartsWith("== MainActivity ==", first.Last());
                Assert.DoesNotContain(screens, x => x.StartsWith("== LoginActivity ==", StringComparison.Ordinal));
                Assert.StartsWith("== MainActivity ==", screens.Last());
                Assert.Contains("lbTemperature TextView \"55", screens.Last());
            }
        }

        [Fact]
        public void ErrorAccount_ShowsTheBusErrorOfItsPlant()
        {
            var screens = _Phone("type textUsrLogin err@demo.com", "type textPwdLogin demo", "tap btn_Login", "tap Velis",
                                 "tap MBB_RefreshIcon", "tap MBB_ErrorIcon");

            Assert.StartsWith("== ErrorPageActivity ==", screens.Last());
            Assert.Contains("\"Error: Overheat\"", screens.Last());
            Assert.Contains("\"Code: 101\"", screens.Last());
        }

        [Fact]
        public void VelisCharts_OfTheWeekMonthAndYear_ShowTheDemoConsumptions()
        {
            var screens = _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Velis", "page 2",
                "tap toggleButtonLastWeek", "tap toggleButtonLastMonth", "tap toggleButtonLastYear");

            Assert.Contains("textView_maxValueWeek TextView \"7kWh\"", screens[screens.Length - 3]);
            Assert.Contains("textView_maxValueMonth TextView \"15kWh\"", screens[screens.Length - 2]);
            Assert.Contains("textView_maxValueYear TextView \"12kWh\"", screens.Last());
        }

        [Fact]
        public void SeAdvancedSettings_ChosenInTheirPopups_AreKeptOnceSaved()
        {
            var screens = _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Super Efficient",
                "tap MBB_SettingsIcon", "tap btn_set_params",
                "tap SeAdvSettings_TxtMaxTemp", "tap btn_sub", "tap btn_sub", "tap buttonOk",
                "check SeAdvSettings_ChkNightMode",
                "tap SeAdvSettings_TxtStartNightMode", "tap btnHoursAdd", "tap buttonOk",
                "tap SeAdvSettings_TxtEndNightMode", "tap btnHoursSub", "tap buttonOk",
                "tap SeAdvSettings_BtnSave", "wait 2000", "back", "tap btn_set_params");

            Assert.StartsWith("== SeAdvSettingsActivity ==", screens.Last());
            Assert.Contains("SeAdvSettings_TxtMaxTemp TextView \"73°C\"", screens.Last());
            Assert.Contains("SeAdvSettings_TxtStartNightMode TextView \"23:00\"", screens.Last());
            Assert.Contains("SeAdvSettings_TxtEndNightMode TextView \"05:00\"", screens.Last());
        }

        [Fact]
        public void VelisShowerRow_Touched_SetsTheRequestedShowers()
        {
            var screens = _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Velis", "tap rbManu",
                "touch btnShower_3", "wait 2000");

            Assert.Contains("btnMan_3 ToggleButton \"ON\" [checked]", screens[screens.Length - 3]);
            Assert.Contains("btnMan_2 ToggleButton \"ON\" [checked]", screens.Last());
            Assert.Contains("btnMan_3 ToggleButton \"OFF\" [unchecked]", screens.Last());
        }

        /// <summary>The proxy and trusted authority of the phone's network (none: the demo needs no network)</summary>
        private (string Proxy, string Authority) m_network;

        /// <summary>Starts the phone on the test's data folder, types the commands and gives the screens it printed (the first at start).</summary>
        private string[] _Phone(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Phone.dll"));
            start.ArgumentList.Add(m_dataFolder);
            if (m_network.Proxy != null)
            {
                start.Environment["https_proxy"] = m_network.Proxy;
                start.Environment["SSL_CERT_FILE"] = m_network.Authority;
            }

            using (var phone = Process.Start(start))
            {
                var output = phone.StandardOutput.ReadToEndAsync();
                foreach (var command in commands.Append("quit"))
                {
                    phone.StandardInput.WriteLine(command);
                }
                Assert.True(phone.WaitForExit(120000), "the phone did not quit");
                Assert.DoesNotContain("crash:", output.Result);
                Assert.DoesNotContain("\n! ", output.Result);
                return output.Result.Split("\n> ").Where(x => x.Contains("== "))
                             .Select(x => x.Substring(x.IndexOf("== ", StringComparison.Ordinal))).ToArray();
            }
        }
    }
}
