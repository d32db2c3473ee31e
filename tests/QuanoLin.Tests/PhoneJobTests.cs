/*
 * Drives the phone program end to end: each test starts it as a separate dotnet process on a fresh
 * temporary data folder, writes typed commands to its standard input and checks the screens it
 * prints on standard output. PhoneJobTests uses the demo sign-in, which needs no network.
 * CloudPhoneJobTests first starts a local cloud server from a JSON state (and, for the WiFi
 * wizard, a gateway server), then points the phone at it through proxy environment variables.
 * _Cloud or _Gateway must be called before _Phone, since they set the fields _PhoneOn reads when
 * it builds the process. After the run, tests read back the cloud's JSON file, the phone's log
 * files or the upload folder to see what the app changed.
 */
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
    public class PhoneJobTests : PhoneJobTestsBase
    {
        /// <summary>
        /// No commands are typed, so only quit is sent, and the last screen printed before quitting
        /// must be the sign-in one.
        /// </summary>
        [Fact]
        public void FirstStart_ReachesTheSignInScreen()
        {
            var screens = _Phone();

            Assert.StartsWith("== LoginActivity ==", screens.Last());
        }

        [Fact]
        public void SignIn_WithAnEmptyPassword_GivesTheAppsMessage()
        {
            // The user name is typed but the password field is never touched, so the login tap
            // meets an empty password and the app answers in tvMessage instead of leaving the
            // screen.
            var screens = _Phone("type textUsrLogin demo", "tap btn_Login");

            Assert.Contains("tvMessage TextView \"Enter your password.\"", screens.Last());
        }

        [Fact]
        public void DemoSignIn_ReachesTheMainScreenWithTheChosenPlantsHomePage()
        {
            var screens = _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Super Efficient");

            // With one screen printed per command, screens.Length - 2 is the screen after the
            // btn_Login tap (the plant chooser), and the last is the screen after the plant tap.
            Assert.StartsWith("== ChoosePlantActivity ==", screens[screens.Length - 2]);
            // Every plant of the demo account must be listed on the chooser as a button, each
            // matched by its visible label.
            foreach (var plant in new[] { "Velis", "Velis Wi-Fi", "Power Russis", "Med", "Andris2 Top Wi-Fi", "Split Long Pipe", "Super Efficient" })
            {
                Assert.Contains("TpResetCounterButton Button \"" + plant + "\"", screens[screens.Length - 2]);
            }
            Assert.StartsWith("== MainActivity ==", screens.Last());
            Assert.Contains("SeekBarPi SeekArc [50°]", screens.Last());
            Assert.Contains("MBB_Context TextView \"Home\"", screens.Last());
        }

        [Fact]
        public void Restart_AfterTheDemoSignIn_ShowsTheSignInScreenWithTheStoredUser()
        {
            // The output of this first run is discarded; the run only leaves the signed-in demo
            // user in the data folder, which the second start reuses.
            _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Velis");

            var screens = _Phone();

            // the app keeps no password of a demo user (AuthService), so the launcher cannot sign it in by itself
            Assert.StartsWith("== LoginActivity ==", screens.Last());
            Assert.Contains("textUsrLogin EditText \"demo\"", screens.Last());
            Assert.Contains("textPwdLogin EditText \"\"", screens.Last());
            // the log goes on after the first start's lines
            var log = File.ReadAllText(Path.Combine(m_dataFolder, "files", "Logs", "brineNex.log"));
            // Splitting on the marker gives one more piece than there are markers, so two starts
            // leave three pieces and a count of 2; a log rewritten on the second start would give
            // 1.
            Assert.Equal(2, log.Split("+++ APPLICATION STARTED").Length - 1);
        }

        [Fact]
        public void Restart_WithAStoredLogin_SignsInAgainAndLandsOnTheMainScreen()
        {
            // the cloud (stubs/Cloud) holds one account with one Velis plant; the phone's network settings point at it
            using (_Cloud(k_anna))
            {
                // The first start signs in against the stub cloud and keeps the login in the data
                // folder; the second start only waits, so reaching the main screen can come only
                // from that stored login.
                var first = _Phone("type textUsrLogin anna@mail.example", "type textPwdLogin secret", "tap btn_Login");
                var screens = _Phone("wait 2000");

                Assert.StartsWith("== MainActivity ==", first.Last());
                // No screen of the second run may be the sign-in screen, not just the last one, so
                // even a brief pass through it fails the test.
                Assert.DoesNotContain(screens, x => x.StartsWith("== LoginActivity ==", StringComparison.Ordinal));
                Assert.StartsWith("== MainActivity ==", screens.Last());
                // The prefix 55 is the temp value in the k_anna plant data, read back from the
                // cloud.
                Assert.Contains("lbTemperature TextView \"55", screens.Last());
            }
        }

        [Fact]
        public void ErrorAccount_ShowsTheBusErrorOfItsPlant()
        {
            // loaded with the plant's first round trip: its page opens over the home page
            var screens = _Phone("type textUsrLogin err@demo.com", "type textPwdLogin demo", "tap btn_Login", "tap Velis", "back");

            // Length - 2 is the screen after the plant tap, where the error page has already
            // opened over the home page; after back, the main screen keeps its error icon.
            Assert.StartsWith("== ErrorPageActivity ==", screens[screens.Length - 2]);
            Assert.Contains("\"Error: Overheat\"", screens[screens.Length - 2]);
            Assert.Contains("\"Code: 101\"", screens[screens.Length - 2]);
            Assert.Contains("MBB_ErrorIcon ImageView", screens.Last());
        }

        [Fact]
        public void VelisCharts_OfTheWeekMonthAndYear_ShowTheDemoConsumptions()
        {
            var screens = _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Velis", "page 2",
                "tap toggleButtonLastWeek", "tap toggleButtonLastMonth", "tap toggleButtonLastYear");

            // The three toggle taps are the last three commands, so Length - 3, Length - 2 and the
            // last screen show the week, month and year charts in that order, each with its own
            // maximum label.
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

            // Back leaves the settings after the save and its wait, and tapping btn_set_params
            // opens them afresh, so the values checked here are read back rather than still held
            // by the screen that edited them.
            Assert.StartsWith("== SeAdvSettingsActivity ==", screens.Last());
            Assert.Contains("SeAdvSettings_TxtMaxTemp TextView \"73°C\"", screens.Last());
            Assert.Contains("SeAdvSettings_TxtStartNightMode TextView \"23:00\"", screens.Last());
            Assert.Contains("SeAdvSettings_TxtEndNightMode TextView \"05:00\"", screens.Last());
        }

        [Fact]
        public void VelisShowerRow_Touched_SetsTheRequestedShowers()
        {
            // The assertions compare the screen three from the end with the one printed after the
            // closing wait of 2000 ms, so the row is checked both before and after that wait.
            var screens = _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Velis", "tap rbManu",
                "touch btnShower_3", "wait 2000");

            Assert.Contains("btnMan_3 ToggleButton \"ON\" [checked]", screens[screens.Length - 3]);
            Assert.Contains("btnMan_2 ToggleButton \"ON\" [checked]", screens.Last());
            Assert.Contains("btnMan_3 ToggleButton \"OFF\" [unchecked]", screens.Last());
        }

        [Fact]
        public void HomeCommands_OfSeMedAndSlp_AreTheStateReadBackAfterARefresh()
        {
            var screens = _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login",
                                 "tap Super Efficient", "tap GreenModeButton", "tap MBB_RefreshIcon",
                                 "tap MBB_SettingsIcon", "tap btn_multiplant_management", "tap Med", "tap ManualModeButton", "tap MBB_RefreshIcon",
                                 "tap MBB_SettingsIcon", "tap btn_multiplant_management", "tap Split Long Pipe", "tap operation_modifier_modemanual",
                                 "tap MBB_RefreshIcon");

            // Counting back one screen per command, Length - 11 is the screen after the refresh
            // that follows GreenModeButton, Length - 6 the one after the refresh that follows
            // ManualModeButton, and the last one follows the final refresh, so each mode is
            // checked as read back and not as just tapped.
            Assert.Contains("GreenModeButton RadioButton \"\" [checked]", screens[screens.Length - 11]);
            Assert.Contains("ManualModeButton RadioButton \"\" [checked]", screens[screens.Length - 6]);
            Assert.Contains("operation_modifier_modemanual ToggleButton \"ON\" [checked]", screens.Last());
            Assert.Contains("operation_modifier_modeprog ToggleButton \"OFF\" [unchecked]", screens.Last());
        }

        [Fact]
        public void SlpHoliday_OfSomeDays_IsSetAndThenCancelled()
        {
            var screens = _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Split Long Pipe",
                                 "tap operation_modifier_holidaycountdown", "item holidayListView 3", "tap MBB_RefreshIcon",
                                 "wait 1000", "tap operation_modifier_opmode_off", "tap operation_modifier_holidaycountdown");

            // The expected date is today plus the three days picked from the list, formatted as a
            // US short date, so the text follows the day the test runs.
            var until = DateTime.Today.AddDays(3).ToString("d", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
            // Length - 2 is after the tap on operation_modifier_opmode_off, which is refused with
            // a toast while the holiday runs; the last screen, after the countdown is tapped
            // again, shows the holiday off and the programmed mode on.
            Assert.Contains("holiday_until TextView \"Holiday until " + until + "\"", screens[screens.Length - 2]);
            Assert.Contains("operation_modifier_holidaycountdown ToggleButton \"ON\" [checked]", screens[screens.Length - 2]);
            Assert.Contains("toast: The operating mode cannot be changed during a holiday.", screens[screens.Length - 2]);
            Assert.Contains("operation_modifier_holidaycountdown ToggleButton \"OFF\" [unchecked]", screens.Last());
            Assert.Contains("operation_modifier_modeprog ToggleButton \"ON\" [checked]", screens.Last());
        }

        [Fact]
        public void WeekProgramme_SavedAsAScenario_IsAppliedAgainAfterAChange()
        {
            var screens = _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Velis", "page 1",
                                 "tap Shower1Button", "tap hcl10_btn_arrow_up_hour", "tap p110_btn_ok", "tap wprog_save_edit",
                                 "tap topSaveNewScenarioButton", "type TextLine Mine", "tap doneBtn",
                                 "tap Shower1Button", "tap hcl10_btn_arrow_up_hour", "tap p110_btn_ok", "tap wprog_save_edit",
                                 "tap btnview_scenarios", "tap Mine", "tap Shower1Button");

            // Tracing back from the end: Length - 8 follows doneBtn, so the scenario is named Mine
            // with the hour it was saved with; Length - 6 follows the second raise, which shows
            // 21; Length - 2 follows choosing Mine, and the last screen shows 20 again, the
            // scenario's hour.
            Assert.Contains("weekprog_list_title TextView \"Mine\"", screens[screens.Length - 8]);
            Assert.Contains("hcl10_tv_hour TextView \"21\"", screens[screens.Length - 6]);
            Assert.Contains("weekprog_list_title TextView \"Mine\"", screens[screens.Length - 2]);
            Assert.Contains("hcl10_tv_hour TextView \"20\"", screens.Last());
        }

        [Fact]
        public void WeekProgrammeCopy_IsCancelledByBack_WhichLeavesOnlyThen()
        {
            var screens = _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Velis", "page 1",
                                 "longtap p10_btn_day_week", "back", "back");

            // save and cancel only once there is an edit; the copy panel clears or applies the copy
            Assert.DoesNotContain("wprog_save_edit", screens[screens.Length - 4]);
            // The expected text spans two printed lines, so the clear and apply buttons must come
            // next to each other with that indentation; Length - 3 is the screen after the long
            // tap, and Length - 4 the one after page 1.
            Assert.Contains("button_clear Button \"\"\n          button_copy_apply_copy Button", screens[screens.Length - 3]);
            Assert.DoesNotContain("wprog_save_edit", screens[screens.Length - 3]);
            // The first back closes the copy panel and returns to the main screen; the second
            // leaves the app, which prints no activity.
            Assert.StartsWith("== MainActivity ==", screens[screens.Length - 2]);
            Assert.DoesNotContain("button_copy_apply_copy", screens[screens.Length - 2]);
            Assert.StartsWith("== (no activity) ==", screens.Last());
        }

        [Fact]
        public void SlpProgramme_DayBandsAndEconomyTemperature_AreSavedAndReadBack()
        {
            var screens = _Phone("type textUsrLogin demo", "type textPwdLogin demo", "tap btn_Login", "tap Split Long Pipe", "page 1",
                                 "tap TVWeekProg_WinterTemp", "item dhwtemp_list 25",
                                 "touch oneWeekProgMainView_day1_container", "tap item_startTimeText", "item time_selector_list 28",
                                 "tap dayProg_saveButton", "tap BtnWorkbarButtonSaveEdit", "tap MBB_RefreshIcon",
                                 "touch oneWeekProgMainView_day1_container");

            // Length - 2 is the screen after the refresh tap, so the winter temperature picked
            // from dhwtemp_list is checked as read back, with the summer temperature unchanged
            // beside it.
            Assert.Contains("TVWeekProg_WinterTemp TextView \"41°\"", screens[screens.Length - 2]);
            Assert.Contains("TVWeekProg_SummerTemp TextView \"55°\"", screens[screens.Length - 2]);
            // Touching the first day again reopens the day programme, where the start time chosen
            // before the save must have been kept.
            Assert.StartsWith("== DayProgActivity ==", screens.Last());
            Assert.Contains("item_startTimeText TextView \"07:00\"", screens.Last());
        }
    }

    /// <summary>
    /// The jobs against the cloud (stubs/Cloud, and stubs/Gateway for the WiFi wizard): each family of calls a job makes.
    /// </summary>
    public class CloudPhoneJobTests : PhoneJobTestsBase
    {
        [Fact]
        public void Cloud_SignOut_LandsOnTheSignInScreen_AndTheNextStartDoesNotSignIn()
        {
            using (_Cloud(k_anna))
            {
                // k_signIn holds four commands joined by newlines, so _Commands splits it before
                // the other commands follow in the same array.
                var screens = _Phone(_Commands(k_signIn, "tap MBB_SettingsIcon", "tap btnDisconnect", "wait 1000"));
                // A second start on the same data folder with only a wait must stay on the sign-in
                // screen, which shows that the sign-out also dropped the stored login.
                var next = _Phone("wait 1500");

                Assert.StartsWith("== LoginActivity ==", screens.Last());
                Assert.StartsWith("== LoginActivity ==", next.Last());
                // The cloud's state file must list no mobile app left for the account after the
                // sign-out.
                Assert.Contains("\"MobileApps\": []", _CloudState());
            }
        }

        [Fact]
        public void Cloud_Profile_LoadsTheNames_KeepsAChangedFirstName_AndRefusesAnEmptyLastName()
        {
            using (_Cloud(k_anna))
            {
                var screens = _Phone(_Commands(k_signIn, "tap MBB_SettingsIcon", "tap btn_set_Info", "wait 1000",
                                               "type txt_edit_user_profile_name Annamaria", "tap btn_edit_user_profile_save", "wait 1000",
                                               "back", "tap btn_set_Info", "wait 1000",
                                               "type txt_edit_user_profile_surname", "tap btn_edit_user_profile_save"));

                // The first profile screen shows the names loaded from the cloud state, before any
                // edit.
                Assert.Contains("txt_edit_user_profile_surname EditText \"Rossi\"", screens.First(x => x.StartsWith("== EditUserProfileActivity")));
                Assert.Contains("txt_edit_user_profile_name EditText \"Anna\"", screens.First(x => x.StartsWith("== EditUserProfileActivity")));
                Assert.Contains("txt_edit_user_profile_mail TextView \"anna@mail.example\"", screens.Last());
                // Counting back from the last command, Length - 3 is the screen after the wait
                // that follows reopening the profile, so the changed first name is read back from
                // the cloud.
                Assert.Contains("txt_edit_user_profile_name EditText \"Annamaria\"", screens[screens.Length - 3]);
                // The surname command carries no text, which leaves the last name empty, so the
                // save is refused with a message and the screen stays open.
                Assert.Contains("tvMessage TextView \"Enter your last name.\"", screens.Last());
                Assert.Contains("\"CountryCode\": \"IT\"", _CloudState());
            }
        }

        [Fact]
        public void Cloud_OnOffAndModeChanges_AreKeptByTheCloud_AndShownOnAnotherPhone()
        {
            using (_Cloud(k_anna))
            {
                var screens = _Phone(_Commands(k_signIn, "tap rbNight", "wait 1000", "check btnOnOff", "dialog btYes", "wait 1000",
                                               "tap MBB_RefreshIcon", "wait 1500"));
                // The second phone runs on its own data folder beside the test's, so it signs in
                // afresh and can learn the state only from the cloud; Dispose removes that folder
                // too.
                var other = _PhoneOn(m_dataFolder + "-other", _Commands(k_signIn, "wait 500"));

                Assert.Contains("btnOnOff ToggleButton \"OFF\" [unchecked]", screens.Last());
                Assert.Contains("btnOnOff ToggleButton \"OFF\" [unchecked]", other.Last());
                Assert.Contains("\"on\": false", _CloudState());
                Assert.Contains("\"mode\": 8", _CloudState());
            }
        }

        [Fact]
        public void Cloud_RequestedShowers_AreWhatTheHeaterRunsWith_AfterARefresh()
        {
            using (_Cloud(k_anna))
            {
                var screens = _Phone(_Commands(k_signIn, "tap rbManu", "touch btnShower_3", "wait 2000", "tap MBB_RefreshIcon", "wait 1500"));

                Assert.Contains("btnMan_3 ToggleButton \"ON\" [checked]", screens.Last());
                // The number of requested showers the cloud keeps matches the third shower button
                // touched.
                Assert.Contains("\"procReqShw\": 3", _CloudState());
            }
        }

        [Fact]
        public void Cloud_WeekProgrammeChange_IsSaved_AndReadBackOnAnotherPhone()
        {
            using (_Cloud(k_anna))
            {
                // The first phone adds a shower, raises its hour and saves the programme; the wait
                // of 1500 ms gives the save time to reach the cloud before the process quits.
                _Phone(_Commands(k_signIn, "page 1", "tap AddButton", "tap hcl10_btn_arrow_up_hour", "tap p110_btn_ok", "tap wprog_save_edit", "wait 1500"));
                var other = _PhoneOn(m_dataFolder + "-other", _Commands(k_signIn, "wait 1000", "page 1", "tap button_day"));

                Assert.StartsWith("== ProgrammingPopupActivity ==", other.Last());
                // Both hours must show in the day's popup on the second phone: 09 from the stored
                // 09:30 shower, and 13, the shower saved by the first phone.
                Assert.Contains("hcl10_tv_hour TextView \"09\"", other.Last());
                Assert.Contains("hcl10_tv_hour TextView \"13\"", other.Last());
            }
        }

        [Fact]
        public void Cloud_DayReport_ShowsThePlantsConsumption()
        {
            using (_Cloud(k_anna))
            {
                var screens = _Phone(_Commands(k_signIn, "wait 1500", "page 2"));

                // The day's maximum is the largest value of the Last24Hours report in k_anna: of
                // 0, 0.8, 2.4, 0.3 and the zeros, 2.4, shown with its unit.
                Assert.Contains("textView_maxValueDay TextView \"2.4kWh\"", screens.Last());
            }
        }

        [Fact]
        public void Cloud_NotificationSettingAndRename_AreKept()
        {
            using (_Cloud(k_anna))
            {
                _Phone(_Commands(k_signIn, "tap MBB_SettingsIcon", "check chk_OnError", "wait 500", "tap btn_edit_velis_name",
                                 "type txtEditPlantNameValue Casa", "tap btn_save", "wait 1000"));
                var other = _PhoneOn(m_dataFolder + "-other", _Commands(k_signIn, "tap MBB_SettingsIcon"));

                // The second phone, with a data folder of its own, sees the checked notification
                // and the new name only if both were saved in the cloud.
                Assert.Contains("chk_OnError CheckBox \"\" [checked]", other.Last());
                Assert.Contains("btn_edit_velis_name Button \"Casa\"", other.Last());
                // the app's setting keeps consumptions in kWh, not in a currency
                Assert.DoesNotContain("btn_edit_currency", other.Last());
            }
        }

        [Fact]
        public void Cloud_PlaceSearch_FindsTheTypedStreet_AndThePlaceChosenIsSaved()
        {
            // The place list holds two streets in the same city, so the search must return the
            // typed one and leave the other out.
            const string places = @"{ ""Countries"": [ { ""Code"": ""IT"", ""DisplayName"": ""Italy"" } ], ""Places"": [
                { ""Country"": ""IT"", ""Adm1"": 1, ""Adm1Name"": ""Lombardy"", ""City"": 11, ""CityName"": ""Milan"", ""Street"": ""Via Dante"", ""StreetNo"": ""7"", ""Lat"": 45.466, ""Lng"": 9.186 },
                { ""Country"": ""IT"", ""Adm1"": 1, ""Adm1Name"": ""Lombardy"", ""City"": 11, ""CityName"": ""Milan"", ""Street"": ""Via Torino"", ""StreetNo"": ""20"", ""Lat"": 45.4622, ""Lng"": 9.1843 } ] }";
            using (_Cloud(k_anna, places))
            {
                var screens = _Phone(_Commands(k_signIn, "tap MBB_SettingsIcon", "tap btn_edit_velis_name", "tap btn_set_location", "wait 500",
                                               "tap MapsFragment_SearchWrapper", "type searchInput Via Dante", "wait 1000", "tap Via Dante 7",
                                               "tap SaveButton", "wait 1000"));

                // The last search screen is taken, the one printed after the typing and its wait.
                var search = screens.Last(x => x.StartsWith("== PlacesSearchActivity"));
                Assert.Contains("TextView \"Via Dante 7\"", search);
                Assert.DoesNotContain("Via Torino", search);
                // The chosen street and its city number replace the address that k_anna starts
                // with.
                Assert.Contains("\"addr\": \"Via Dante 7\"", _CloudState());
                Assert.Contains("\"city\": 11", _CloudState());
            }
        }

        [Fact]
        public void Cloud_BusError_IsShown_AndItsResetClearsIt()
        {
            // The replacement starts with a comma so that the BusErrors array becomes one more
            // property of the k_anna plant entry, in place of the BUSERRORS placeholder.
            var state = k_anna.Replace("BUSERRORS", @", ""BusErrors"": [ { ""gw"": ""F0AD4E012345"", ""timestamp"": ""2026-12-01T06:30:00Z"", ""fault"": 3, ""mult"": 1,
                                                       ""code"": ""A03"", ""pri"": 1, ""errDex"": ""Water temperature probe"", ""res"": true, ""blk"": true } ]");
            using (_Cloud(state))
            {
                var screens = _Phone(_Commands(k_signIn, "tap btn_none_state_1", "dialog btYes", "wait 1000"));

                // The first error page shows the fault's description; after the confirmed dialog
                // and the wait, no fault key may remain in the cloud state.
                Assert.Contains("Error: Water temperature probe", screens.First(x => x.StartsWith("== ErrorPageActivity")));
                Assert.DoesNotContain("\"fault\"", _CloudState());
            }
        }

        [Fact]
        public void Cloud_DiagnosticsButton_UploadsTheDatabaseAndTheLog()
        {
            using (_Cloud(k_anna))
            {
                var screens = _Phone(_Commands(k_signIn.Replace("anna@mail", "anna@8@mail"), "tap MBB_SettingsIcon", "tap btnReportError", "wait 2000"));

                // Uploads are looked for in a folder named after the account under the cloud's
                // uploads folder, and exactly one database file and one log file must be there.
                var uploads = Path.Combine(m_dataFolder, "cloud", "uploads", "anna@mail.example");
                Assert.Contains("btnReportError Button", screens.Last());
                Assert.Single(Directory.GetFiles(uploads, "*.db3"));
                // The uploaded log must hold the diagnostics line written when the log file was
                // rotated.
                Assert.Contains("[DiagnosticService] Log file rotated", File.ReadAllText(Assert.Single(Directory.GetFiles(uploads, "*.log"))));
            }
        }

        [Fact]
        public void Cloud_Messages_BecomeNotificationsInTheBackground_AndABlockingErrorInFrontOpensItsPage()
        {
            // The template is unfinished JSON: KIND and GW are replaced for each message, and each
            // variant appends its own fields and the closing brace.
            const string message = @"push {""MessageType"":""BrineNex.Common.Communications.CloudMessages.KIND"",""GatewayId"":""GW"",""UtcTimestamp"":""2026-12-01T07:00:00Z""";
            var hotWater = message.Replace("KIND", "ShowersReadyNotification") + @",""Message"":""Hot water ready""}";
            var blocking = message.Replace("KIND", "BlockingErrorNotification") + @",""FaultIndex"":3,""Multiplicity"":1,""FaultCode"":""A03"",""ErrorDescription"":""Water temperature probe""}";
            using (_Cloud(k_anna))
            {
                // After home sends the app to the background, two ready messages arrive, one for a
                // gateway of none of the account's plants and one for its plant's gateway;
                // notification 1 opens the one notification, and the blocking error arrives while
                // the app is in front.
                var screens = _Phone(_Commands(k_signIn, "home", hotWater.Replace("GW", "F0AD4E0FFFFF"), hotWater.Replace("GW", "F0AD4E012345"), "wait 500",
                                               "notification 1", blocking.Replace("GW", "F0AD4E012345"), "wait 1500"));

                // the message about a gateway of no plant of hers gives none
                Assert.Equal(new[] { "notification 1: Hot water ready (Home) |" },
                             string.Join("\n", screens).Split('\n').Where(x => x.StartsWith("notification ")).Select(x => x.Trim()));
                // Length - 3 is the screen after notification 1 brought the app back, and the last
                // follows the blocking error and its wait.
                Assert.StartsWith("== MainActivity ==", screens[screens.Length - 3]);
                Assert.StartsWith("== ErrorPageActivity ==", screens.Last());
                Assert.Contains("Error: Water temperature probe", screens.Last());
            }
        }

        [Fact]
        public void Cloud_GdprTerms_AcceptedAreRecorded_ThenTheMainScreen()
        {
            // The account is changed to one that has not accepted the terms, so the sign-in stops
            // at the terms screen first.
            using (_Cloud(k_anna.Replace("\"AcceptTermsAndCondsOfGdpr\": true", "\"AcceptTermsAndCondsOfGdpr\": false")))
            {
                var screens = _Phone(_Commands(k_signIn, "wait 2000", "tap btnAccept"));

                // Length - 2 is the screen after the wait of 2000 ms, and the last screen follows
                // btnAccept.
                Assert.StartsWith("== AcceptTermsAndCondsOfGdprActivity ==", screens[screens.Length - 2]);
                Assert.StartsWith("== MainActivity ==", screens.Last());
                Assert.Contains("\"AcceptTermsAndCondsOfGdpr\": true", _CloudState());
            }
        }

        [Fact]
        public void Cloud_OfflinePlant_OpensTheCommunicationErrorScreen()
        {
            // IsOnline false is inserted as a new property just before PlantData, marking the
            // plant offline in the cloud state.
            using (_Cloud(k_anna.Replace("\"PlantData\": {", "\"IsOnline\": false, \"PlantData\": {")))
            {
                var screens = _Phone(_Commands(k_signIn));

                Assert.StartsWith("== CommunicationErrorActivity ==", screens.Last());
                Assert.Contains("communicationErrorActivity_tvSubtitle TextView \"Your water heater is offline.\"", screens.Last());
            }
        }

        [Fact]
        public void Cloud_EnergyTips_OfAPlantOfTheIndiaMarket_ShowItsLinks()
        {
            // an Se plant (its settings are loaded with it) whose market setting is India (7)
            using (_Cloud(@"{ ""Accounts"": { ""anna@mail.example"": { ""Password"": ""secret"", ""Account"": { ""AcceptTermsAndCondsOfGdpr"": true },
                ""Plants"": [ { ""Plant"": { ""gw"": ""F0AD4E067890"", ""sn"": ""SN-2"", ""name"": ""Cottage"", ""wheType"": ""SuperEfficient"", ""consumptionsSettings"": { ""currency"": ""Euro"" } },
                                ""SePlantData"": { ""gw"": ""F0AD4E067890"", ""on"": true, ""mode"": 1, ""temp"": 48, ""reqTemp"": 55, ""procReqTemp"": 55, ""avShw"": 2 },
                                ""Settings"": { ""SeMaxSetpointTemperature"": 65, ""SeMaxGreenSetpointTemperature"": 53, ""SeHeatingRate"": 15, ""WheMarket"": 7 },
                                ""FuncStepItems"": [ { ""type"": ""WheTemperatureVsShowers"", ""x"": 40, ""y"": 1 }, { ""type"": ""WheTemperatureVsShowers"", ""x"": 65, ""y"": 3 } ] } ] } } }"))
            {
                // The account is given inline here instead of from k_anna, with its plant data
                // under SePlantData; page 3 is the energy tips page.
                var screens = _Phone(_Commands(k_signIn, "page 3"));

                Assert.Contains("MBB_Context TextView \"Energy tips\"", screens.Last());
                Assert.Contains("textEnergyTipLink TextView \"Contact us\" [links 1]", screens.Last());
                Assert.Contains("textEnergyTipLink2 TextView \"Product video\" [links 1]", screens.Last());
            }
        }

        [Fact]
        public void Cloud_MedAndSlpPlants_OpenWithTheirSetTemperatures_AndTheSlpModesInManual()
        {
            using (_Cloud(@"{ ""Accounts"": { ""anna@mail.example"": { ""Password"": ""secret"", ""Account"": { ""AcceptTermsAndCondsOfGdpr"": true }, ""Plants"": [
                { ""Plant"": { ""gw"": ""F0AD4E011111"", ""sn"": ""SN-3"", ""name"": ""Flat"", ""wheType"": ""Med"", ""consumptionsSettings"": { ""currency"": ""Euro"" }, ""loc"": { ""country"": ""IT"" } },
                  ""MedPlantData"": { ""gw"": ""F0AD4E011111"", ""on"": true, ""mode"": 1, ""temp"": 45, ""reqTemp"": 60, ""procReqTemp"": 60 },
                  ""Settings"": { ""MedHeatingRate"": 12, ""MedMaxSetpointTemperature"": 75 }, ""TimeProg"": { ""plans"": [] },
                  ""FuncStepItems"": [ { ""type"": ""WheTemperatureVsShowers"", ""x"": 40, ""y"": 1 }, { ""type"": ""WheTemperatureVsShowers"", ""x"": 75, ""y"": 4 } ] },
                { ""Plant"": { ""gw"": ""F0AD4E022222"", ""sn"": ""SN-4"", ""name"": ""Villa"", ""wheType"": ""SplitLongPipe"", ""consumptionsSettings"": { ""currency"": ""Euro"" }, ""loc"": { ""country"": ""IT"" } },
                  ""SlpPlantData"": { ""gw"": ""F0AD4E022222"", ""on"": true, ""mode"": 2, ""waterTemp"": 50, ""procReqTemp"": 55, ""opMode"": 1, ""hpState"": 1 },
                  ""Settings"": { ""SlpMaxSetpointTemperature"": 65, ""SlpMinSetpointTemperature"": 40, ""SlpMaxGreenTemperature"": 55 } } ] } } }"))
            {
                // Flat opens first; the plant management screen then switches to Villa, opens its
                // operating modes, goes back, and raises the comfort temperature with plusAmico
                // before a refresh.
                var screens = _Phone(_Commands(k_signIn, "tap Flat", "page 3", "tap MBB_SettingsIcon", "tap btn_multiplant_management", "tap Villa",
                                               "tap operation_modifier_opmode", "back", "tap plusAmico", "wait 2000", "tap MBB_RefreshIcon", "wait 1500"));

                // The first knob shows the current temperature with the requested one in brackets,
                // 45 and 60 from MedPlantData.
                Assert.Contains("SeekBarKnob SeekArc [45° (set 60°)]", screens.First(x => x.Contains("SeekBarKnob")));
                // the storefront block is for the Russian market's Wi-Fi thermodynamics plant only
                Assert.DoesNotContain("storefrontLink", screens.First(x => x.Contains("\"Energy tips\"")));
                // Length - 6 is the screen after tapping operation_modifier_opmode, with the knob
                // at waterTemp 50, procReqTemp 55 and the comfort row; the last screen, after
                // plusAmico and the refresh, shows the setpoint one degree higher.
                Assert.Contains("knobSeekArc SeekArc [50° (set 55°)]", screens[screens.Length - 6]);
                Assert.Contains("fragmentSelectOperativeMode_relComfort", screens[screens.Length - 6]);
                // the comfort temperature written is what the heater runs with in manual mode
                Assert.Contains("knobSeekArc SeekArc [50° (set 56°)]", screens.Last());
            }
        }

        /// <summary>Two more plants of Anna's, "Cottage" and "Flat", beside "Home": she chooses one after signing in</summary>
        private const string k_morePlants = @"}, { ""Plant"": { ""gw"": ""F0AD4E067890"", ""sn"": ""SN-2"", ""name"": ""Cottage"", ""wheType"": ""Velis"", ""consumptionsSettings"": { ""currency"": ""Euro"" } } },
            { ""Plant"": { ""gw"": ""F0AD4E011111"", ""sn"": ""SN-3"", ""name"": ""Flat"", ""wheType"": ""Velis"", ""consumptionsSettings"": { ""currency"": ""Euro"" } } BUSERRORS";

        [Fact]
        public void Cloud_LanguageChangesInTheBackground_OpenThePlantAgain()
        {
            // k_morePlants begins with a brace that closes the Home entry, then adds the Cottage
            // and Flat entries and leaves BUSERRORS again; the brace that closes the last entry
            // comes from the rest of k_anna, and _Cloud drops the leftover placeholder.
            using (_Cloud(k_anna.Replace("BUSERRORS", k_morePlants)))
            {
                // Each change sends the app to the background, switches the locale to Italian and
                // back to US English, resuming and waiting after each; the list is appended twice,
                // so the app goes through four locale changes.
                var change = new[] { "home", "locale it-IT", "resume", "wait 1000", "home", "locale en-US", "resume", "wait 1000" };
                var screens = _Phone(_Commands(k_signIn, "tap Home").Concat(change).Concat(change).ToArray());

                // the plant that was open, not the plant list
                Assert.StartsWith("== MainActivity ==", screens.Last());
                // 55.0° is the temp 55 of the Home plant tapped before the changes.
                Assert.Contains("lbTemperature TextView \"55.0°\"", screens.Last());
            }
        }

        [Fact]
        public void Cloud_DeletedVelisPlant_LeavesThePlantList_AndIsAskedForNoMore()
        {
            using (_Cloud(k_anna.Replace("BUSERRORS", k_morePlants)))
            {
                // The deletion of the open plant is confirmed in its dialog, and the wait of 4000
                // ms gives the app time to return to the chooser before quit.
                var screens = _Phone(_Commands(k_signIn, "tap Home", "tap MBB_SettingsIcon", "tap btn_set_params", "tap DeleteButton", "dialog btYes", "wait 4000"));

                Assert.StartsWith("== ChoosePlantActivity ==", screens.Last());
                Assert.Contains("TpResetCounterButton Button \"Cottage\"", screens.Last());
                Assert.Contains("TpResetCounterButton Button \"Flat\"", screens.Last());
                // The quotes keep the match to a label of exactly Home rather than to any text
                // containing the word.
                Assert.DoesNotContain("\"Home\"", screens.Last());
                // the synchronisation no longer looks for the deleted plant
                Assert.DoesNotContain("ERROR", File.ReadAllText(Path.Combine(m_dataFolder, "files", "Logs", "brineNex-exceptions.log")));
            }
        }

        /// <summary>Nina's account, with no plant yet, and her gateway, which has reached the cloud and is no one's yet</summary>
        private const string k_nina = @"{ ""Accounts"": { ""nina@mail.example"": { ""Password"": ""secret"",
            ""Account"": { ""FirstName"": ""Nina"", ""LastName"": ""Bianchi"", ""CountryCode"": ""IT"", ""AcceptTermsAndCondsOfGdpr"": true } } },
            ""Gateways"": [ { ""Plant"": { ""gw"": ""F0AD4E0ABCDE"", ""sn"": ""SN-9"", ""wheType"": ""Velis"", ""consumptionsSettings"": { ""currency"": ""Euro"" } },
                              ""PlantData"": { ""gw"": ""F0AD4E0ABCDE"", ""on"": true, ""mode"": 1, ""temp"": 47, ""maxReqShw"": 4 },
                              ""TimeProg"": { ""plans"": [ { ""days"": [ ""Sunday"" ], ""shws"": [ { ""time"": ""07:00:00"", ""qty"": 2, ""temp"": 40 } ] } ] } } ] }";

        [Fact]
        public void Cloud_WiFiWizard_PutsTheNewGatewayOnTheHomeNetwork_AndOpensItsPlant()
        {
            // A Next tap and a wait follow the registration, so the last screen is the plant that
            // the wizard opened.
            var screens = _WizardUpToTheRegistration(k_nina, "tap btnNext", "wait 1500");

            // Splitting on the id and skipping the text before its first occurrence leaves one
            // piece per occurrence, so Single means the first screen showing it holds it exactly
            // once.
            Assert.Single(screens.First(x => x.Contains("btnOpenWiFiSettings")).Split("btnOpenWiFiSettings").Skip(1));
            // While the short password is typed, the Next button is printed as disabled.
            Assert.Contains("btnNext Button \"\" [disabled]", screens.First(x => x.Contains("txtWifiPassword EditText \"short\"")));
            Assert.Contains("lblSerialNumber TextView \"SN-9\"", screens.First(x => x.Contains("lblSerialNumber")));
            // The gateway stub's state file holds the password typed second, the one the wizard
            // sent.
            Assert.Contains("\"PWD\": \"correct horse\"", File.ReadAllText(Path.Combine(m_dataFolder, "gateway", "gateway.json")));
            Assert.Contains("\"name\": \"Casa\"", _CloudState());
            Assert.StartsWith("== MainActivity ==", screens.Last());
            // 47.0° is the temp 47 from the gateway's PlantData in k_nina.
            Assert.Contains("lbTemperature TextView \"47.0°\"", screens.Last());
        }

        [Fact]
        public void Cloud_WiFiWizard_WithAGatewayTheCloudDoesNotKnow_SaysTheRegistrationFailed()
        {
            // The cloud's unowned gateway gets serial SN-8 while the gateway stub reports SN-9, so
            // the two serials do not match and the registration fails.
            var screens = _WizardUpToTheRegistration(k_nina.Replace("\"SN-9\"", "\"SN-8\""));

            Assert.Contains("gwRegistrationFailLayout LinearLayout\n      - TextView \"The gateway could not be registered.\"\n      btnRetry Button", screens.Last());
        }

        /// <summary>Nina's wizard with her gateway (SN-9), up to its registration in the cloud of that state (the map skipped), then the commands given</summary>
        private string[] _WizardUpToTheRegistration(string state, params string[] then)
        {
            // One country with EnteringCityEnabled, one first-level division and one city, so the
            // wizard's place selections have a single choice each.
            const string places = @"{ ""Countries"": [ { ""Code"": ""IT"", ""DisplayName"": ""Italy"", ""EnteringCityEnabled"": true } ], ""Places"": [
                { ""Country"": ""IT"", ""Adm1"": 1, ""Adm1Name"": ""Lombardy"", ""City"": 11, ""CityName"": ""Milan"", ""Lat"": 45.46, ""Lng"": 9.19 } ] }";
            // The return is inside both using blocks, so the cloud and gateway stay up while the
            // phone runs and are disposed only after _Phone has returned its screens.
            using (_Cloud(state, places))
            using (_Gateway(@"{ ""Serial"": ""SN-9"", ""Key"": ""K7"", ""Networks"": [ { ""Ssid"": ""HomeNet"", ""Auth"": 100, ""Rssi"": -50 } ] }"))
            {
                // The sign-in commands are reused with the account name replaced, and the password
                // is typed twice, the too short one first, before the two Next taps.
                return _Phone(_Commands(k_signIn.Replace("anna", "nina"), "tap btnOpenWiFiSettings", "wifi Remote GW Thermo SN-9", "back", "wait 1000",
                                        "tap HomeNet", "type txtWifiPassword short", "type txtWifiPassword correct horse", "tap btnNext", "tap btnNext",
                                        "type txtNickname Casa", "select cbAdmin1 1", "wait 500", "select cbCity 1", "wait 500", "tap btnNext",
                                        "tap btnCancel", "wait 1000").Concat(then).ToArray());
            }
        }
    }

    /// <summary>How the phone job tests start the phone, and the cloud and gateway that its network reaches</summary>
    public abstract class PhoneJobTestsBase : IDisposable
    {
        /// <summary>
        /// Each test gets its own folder, named with a fresh GUID under the system temp path; xUnit
        /// creates a new instance per test, so no two tests share a phone, cloud or gateway folder.
        /// </summary>
        protected readonly string m_dataFolder = Path.Combine(Path.GetTempPath(), "quanolin-phone-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit calls this after each test; it deletes the phone's folder, with the cloud and
        /// gateway folders inside it, and the second phone's -other folder, skipping those never
        /// created.
        /// </summary>
        public void Dispose()
        {
            foreach (var folder in new[] { m_dataFolder, m_dataFolder + "-other" }.Where(Directory.Exists))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Anna's account on the cloud: one Velis plant with its state, a week programme and a day's consumption</summary>
        protected const string k_anna = @"{ ""Accounts"": { ""anna@mail.example"": { ""Password"": ""secret"",
            ""Account"": { ""FirstName"": ""Anna"", ""LastName"": ""Rossi"", ""CountryCode"": ""IT"", ""AcceptTermsAndCondsOfGdpr"": true },
            ""Plants"": [ { ""Plant"": { ""gw"": ""F0AD4E012345"", ""sn"": ""SN-1"", ""name"": ""Home"", ""wheType"": ""Velis"", ""consumptionsSettings"": { ""currency"": ""Euro"" },
                                        ""loc"": { ""country"": ""IT"", ""cityName"": ""Milan"", ""addr"": ""Via Torino 20"", ""lat"": 45.4622, ""lng"": 9.1843 } },
                            ""PlantData"": { ""gw"": ""F0AD4E012345"", ""on"": true, ""mode"": 1, ""temp"": 55, ""avShw"": 3, ""maxReqShw"": 4 },
                            ""TimeProg"": { ""plans"": [ { ""days"": [ ""Sunday"" ], ""shws"": [ { ""time"": ""09:30:00"", ""qty"": 3, ""temp"": 40 } ] } ] },
                            ""Reports"": [ { ""Kind"": ""Dhw"", ""Period"": ""Last24Hours"", ""Values"": [ 0, 0.8, 2.4, 0.3, 0, 0, 0, 0, 0, 0, 0, 0 ] } ]
                            BUSERRORS } ] } } }";

        /// <summary>
        /// Four commands joined with newlines in one constant; tests pass it through _Commands or
        /// change the account name in it with Replace.
        /// </summary>
        protected const string k_signIn = "type textUsrLogin anna@mail.example\ntype textPwdLogin secret\ntap btn_Login\nwait 1000";

        /// <summary>Starts the cloud on the given state (and place list) and points the phone's network at it</summary>
        protected IDisposable _Cloud(string state, string places = null)
        {
            // The cloud folder sits inside the test's data folder, and CreateDirectory returns the
            // existing folder when it is already there.
            var folder = Directory.CreateDirectory(Path.Combine(m_dataFolder, "cloud")).FullName;
            // Any BUSERRORS placeholder the test did not replace is removed, leaving the state
            // with no bus errors.
            File.WriteAllText(Path.Combine(folder, "cloud.json"), state.Replace("BUSERRORS", string.Empty));
            // The place list is written only when one is given.
            if (places != null)
            {
                File.WriteAllText(Path.Combine(folder, "places.json"), places);
            }
            var cloud = new QuanoLin.Cloud.Cloud(folder);
            // The FTP server is started on the cloud's uploads folder, and the port it reports is
            // handed to the cloud.
            var ftp = new QuanoLin.Cloud.CloudFtp(cloud.UploadsFolder, 0);
            cloud.FtpPort = ftp.Port;
            // The HTTPS server answers through cloud.Answer, and its authority certificate is
            // written to a file so the phone can trust it through SSL_CERT_FILE.
            var server = new QuanoLin.Cloud.CloudServer(cloud.Answer);
            File.WriteAllText(Path.Combine(folder, "authority.pem"), server.AuthorityPem);
            // This field is read by _PhoneOn, so only phones started after this call reach the
            // cloud.
            m_network = (server.ProxyAddress, Path.Combine(folder, "authority.pem"));
            // Disposing the result stops the server and then the FTP server; the cloud object is
            // not in the list.
            return new Disposables(server, ftp);
        }

        /// <summary>
        /// Reads the cloud's state file as it is at the time of the call, so assertions see the
        /// changes the phone's calls left in it.
        /// </summary>
        protected string _CloudState() => File.ReadAllText(Path.Combine(m_dataFolder, "cloud", "cloud.json"));

        /// <summary>
        /// Each argument may hold several commands separated by newlines; all of them are
        /// flattened, in order, into one array.
        /// </summary>
        protected static string[] _Commands(params string[] lines) => lines.SelectMany(x => x.Split('\n')).ToArray();

        protected class Disposables : IDisposable
        {
            private readonly IDisposable[] m_items;

            public Disposables(params IDisposable[] items) => m_items = items;

            /// <summary>
            /// Items are disposed in the order given; Array.ForEach stops at the first one that
            /// throws, leaving the later items undisposed.
            /// </summary>
            public void Dispose() => Array.ForEach(m_items, x => x.Dispose());
        }

        /// <summary>Starts the gateway on the given state and points the phone's plain HTTP at it</summary>
        protected IDisposable _Gateway(string state)
        {
            // The same layout as _Cloud: the gateway's state file in its own folder inside the
            // data folder, where tests can read what the gateway kept.
            var folder = Directory.CreateDirectory(Path.Combine(m_dataFolder, "gateway")).FullName;
            File.WriteAllText(Path.Combine(folder, "gateway.json"), state);
            var server = new QuanoLin.Gateway.GatewayServer(new QuanoLin.Gateway.Gateway(folder));
            // Only http_proxy comes from this, so the gateway is reached over plain HTTP while the
            // cloud stays behind the HTTPS proxy.
            m_gatewayProxy = server.ProxyAddress;
            return server;
        }

        /// <summary>The proxy and trusted authority of the phone's network (none: the demo needs no network)</summary>
        private (string Proxy, string Authority) m_network;

        /// <summary>The proxy of the phone's plain HTTP (the gateway's), when a gateway runs</summary>
        private string m_gatewayProxy;

        /// <summary>Starts the phone on the test's data folder, types the commands and gives the screens it printed (the first at start).</summary>
        protected string[] _Phone(params string[] commands) => _PhoneOn(m_dataFolder, commands);

        /// <summary>The same, on a phone of its own data folder (another phone of the same user)</summary>
        protected string[] _PhoneOn(string dataFolder, params string[] commands)
        {
            // Runs the phone as its own dotnet process on Phone.dll from the test output folder,
            // with the data folder as its argument, so each start is a fresh process on the same
            // or another folder.
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Phone.dll"));
            start.ArgumentList.Add(dataFolder);
            // The proxy variables are set only after _Cloud or _Gateway has run; a demo test
            // starts the phone with the inherited environment.
            if (m_network.Proxy != null)
            {
                start.Environment["https_proxy"] = m_network.Proxy;
                start.Environment["SSL_CERT_FILE"] = m_network.Authority;
            }
            if (m_gatewayProxy != null)
            {
                start.Environment["http_proxy"] = m_gatewayProxy;
            }

            using (var phone = Process.Start(start))
            {
                // Reading standard output begins before any command is written, so the phone
                // cannot block on a full output pipe while the test is still writing input.
                var output = phone.StandardOutput.ReadToEndAsync();
                // quit is always appended, so the process ends after the last command.
                foreach (var command in commands.Append("quit"))
                {
                    phone.StandardInput.WriteLine(command);
                }
                // Waits up to 120000 ms, two minutes; a phone that is still running then fails the
                // test here.
                Assert.True(phone.WaitForExit(120000), "the phone did not quit");
                // Printed crash text, or a line starting with an exclamation mark and a space,
                // fails every test that starts the phone.
                Assert.DoesNotContain("crash:", output.Result);
                Assert.DoesNotContain("\n! ", output.Result);
                // The output is cut at each prompt, a newline then '> ', and only pieces holding a
                // screen header are kept, each trimmed to begin at that header; a piece with
                // echoed text before '== MainActivity ==' keeps only the part from the header on.
                return output.Result.Split("\n> ").Where(x => x.Contains("== "))
                             .Select(x => x.Substring(x.IndexOf("== ", StringComparison.Ordinal))).ToArray();
            }
        }
    }
}
