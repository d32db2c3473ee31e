/*
 * Collects the gateway serial, a nickname and a location chain (country, first-level division,
 * second-level division, city, address), with each list fetched through the injected adapter by
 * its own command when the view asks for it. Choosing a level clears the levels below it and
 * recomputes which fields are shown, and Next stays disabled until every shown field is filled.
 * Loads are fire-and-forget through _Load, so results land in the model whenever they arrive. Next
 * hands this step's model itself on to the following step as the plant data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Presentation.Site;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// The user names the plant and tells where it stands (country, state, county, city, address, as far as the
    /// country asks), each list loaded from the geonames when its spinner opens. The serial is entered by hand when
    /// the gateway was not read (WiFi configuration skipped).
    /// </summary>
    public class EnterPlantDataStep : WiFiConfigStep<EnterPlantDataStep.StepModel>
    {
        /// <summary>
        /// Source of the country, division and city lists; each call takes the code or id of the
        /// parent level.
        /// </summary>
        public readonly Injectable<IGeonameProxyAdapter> GeonameProxyAdapter = new Injectable<IGeonameProxyAdapter>();

        /// <summary>
        /// This instance is passed as-is to the next step, so the values the user picks here are
        /// the ones those steps receive.
        /// </summary>
        public class StepModel : WiFiConfigStepModel
        {
            public ObservableProperty<string> GatewaySerial { get; private set; }
            public ObservableProperty<bool> GatewaySerialEditable { get; private set; }
            public ObservableProperty<string> Nickname { get; private set; }

            public ObservableProperty<CountryItem> Country { get; private set; }
            public ObservableProperty<IList<CountryItem>> CountryList { get; private set; }
            public ObservableProperty<GeonameItem> Admin1 { get; private set; }
            public ObservableProperty<IList<GeonameItem>> Admin1List { get; private set; }
            public ObservableProperty<GeonameItem> Admin2 { get; private set; }
            public ObservableProperty<IList<GeonameItem>> Admin2List { get; private set; }
            public ObservableProperty<GeonameItem> City { get; private set; }
            public ObservableProperty<IList<GeonameItem>> CityList { get; private set; }
            public ObservableProperty<string> Address { get; private set; }

            public ObservableProperty<bool> Admin1Visible { get; private set; }
            public ObservableProperty<bool> Admin2Visible { get; private set; }
            public ObservableProperty<bool> CityVisible { get; private set; }
            public ObservableProperty<bool> AddressVisible { get; private set; }

            /// <summary>Loads the countries (and selects the user's).</summary>
            public IMvvmCommand Init { get; private set; }
            public IMvvmCommand LoadAdmin1 { get; private set; }
            public IMvvmCommand LoadAdmin2 { get; private set; }
            public IMvvmCommand LoadCities { get; private set; }

            public IMvvmCommand Next { get; private set; }
        }

        public EnterPlantDataStep(WiFiConfigWizard wizard, string gatewaySerial)
            : base(wizard)
        {
            Model.GatewaySerial.Value = gatewaySerial;
            // Editable only when no serial came in; for example, SkipWiFiConfig passes null, which
            // gives an empty field the user must fill.
            Model.GatewaySerialEditable.Value = string.IsNullOrEmpty(gatewaySerial);

            // Only Admin1 is cleared directly. When Admin1 had a value, setting it to null raises
            // the Admin1 handler below, and that handler clears Admin2 and the city.
            Model.Country.Changed += (s, e) =>
            {
                Model.Admin1List.Value = null;
                Model.Admin1.Value = null;
                _UpdateVisibility();
            };
            // A new first-level division makes any second-level or city list loaded for the old
            // one stale, so both lists and their selections are dropped.
            Model.Admin1.Changed += (s, e) =>
            {
                Model.Admin2List.Value = null;
                Model.Admin2.Value = null;
                Model.CityList.Value = null;
                Model.City.Value = null;
                _UpdateVisibility();
            };
            Model.Admin2.Changed += (s, e) =>
            {
                Model.CityList.Value = null;
                Model.City.Value = null;
                _UpdateVisibility();
            };

            // The user's country is preselected only when none is chosen yet, so running Init
            // again keeps a choice already made. If no entry matches the code, FirstOrDefault
            // yields null and the country stays unset.
            Model.Command(x => x.Init)
                .AlwaysEnabled()
                .Execute(_ => _Load(async ct =>
                {
                    Model.CountryList.Value = await GeonameProxyAdapter._.Countries(ct);
                    // Assigning the country here raises Country.Changed, which resets the lower
                    // levels and the visibility flags just as a choice by the user would.
                    var countryCode = WizardContextHelper.CountryCode(Context);
                    if (Model.Country.Value == null && countryCode != null)
                    {
                        Model.Country.Value = Model.CountryList.Value?.FirstOrDefault(x => x.Code == countryCode);
                    }
                }));
            // The code is read when the command runs, not when it is built, so it loads the
            // divisions of whichever country is selected at that moment.
            Model.Command(x => x.LoadAdmin1)
                .DependsOn(x => x.Country)
                .Enabled(x => x.Country.Value != null)
                .Execute(_ => _Load(async ct => Model.Admin1List.Value = await GeonameProxyAdapter._.Admin1Divisions(Model.Country.Value.Code, ct)));
            Model.Command(x => x.LoadAdmin2)
                .DependsOn(x => x.Admin1)
                .Enabled(x => x.Admin1.Value != null)
                .Execute(_ => _Load(async ct => Model.Admin2List.Value = await GeonameProxyAdapter._.ChildDivisions(Model.Admin1.Value.Id, ct)));
            // Cities descend from the second-level division when one is chosen, otherwise from the
            // first level. For example, with a first-level division that has no children, Admin2
            // stays null and the cities come from Admin1.
            Model.Command(x => x.LoadCities)
                .DependsOn(x => x.Admin1)
                .DependsOn(x => x.Admin2)
                .Enabled(x => (x.Admin2.Value ?? x.Admin1.Value) != null)
                .Execute(_ => _Load(async ct => Model.CityList.Value = await GeonameProxyAdapter._.DescendantCities((Model.Admin2.Value ?? Model.Admin1.Value).Id, ct)));

            // Re-evaluated whenever any input field changes; the enabling test is _IsComplete.
            Model.Command(x => x.Next)
                .DependsOn(x => x.GatewaySerial)
                .DependsOn(x => x.Nickname)
                .DependsOn(x => x.Country)
                .DependsOn(x => x.Admin1)
                .DependsOn(x => x.Admin2)
                .DependsOn(x => x.City)
                .DependsOn(x => x.Address)
                .Enabled(x => _IsComplete())
                .Execute(_ => _Next());
        }

        /// <summary>
        /// Example: a country whose EnteringCityEnabled is false hides the city, and Admin2 appears
        /// only when the chosen first-level division HasChildren.
        /// </summary>
        private void _UpdateVisibility()
        {
            var country = Model.Country.Value;
            var admin1 = Model.Admin1.Value;
            Model.Admin1Visible.Value = country != null;
            Model.Admin2Visible.Value = admin1 != null && admin1.HasChildren;
            Model.CityVisible.Value = country != null && country.EnteringCityEnabled && admin1 != null;
            Model.AddressVisible.Value = country != null && country.EnteringAddressEnabled;
        }

        /// <summary>
        /// Fields that are hidden are not required. Admin1 is always required, but Admin2, city and
        /// address count only when their Visible flag is set, so a division without children passes
        /// with Admin2 null.
        /// </summary>
        private bool _IsComplete()
        {
            return !string.IsNullOrWhiteSpace(Model.GatewaySerial.Value)
                && !string.IsNullOrWhiteSpace(Model.Nickname.Value)
                && Model.Country.Value != null
                && Model.Admin1.Value != null
                && (!Model.Admin2Visible.Value || Model.Admin2.Value != null)
                && (!Model.CityVisible.Value || Model.City.Value != null)
                && (!Model.AddressVisible.Value || !string.IsNullOrWhiteSpace(Model.Address.Value));
        }

        /// <summary>
        /// When the map API is present, the user is first asked whether to place the plant on the
        /// map. Otherwise registration follows directly with null coordinates.
        /// </summary>
        private void _Next()
        {
            if (WizardContextHelper.IsGoogleApiPresent(Context))
            {
                Wizard.MoveTo(new ConfirmPlantGpsCoordsStep(Wizard, Model));
                return;
            }
            Wizard.MoveTo(new GatewayRegistrationStep(Wizard, Model, null));
        }

        /// <summary>
        /// Command handlers cannot await, so this is async void. The catch keeps a failed load from
        /// escaping the async void method and hands it to the exception manager instead. The token
        /// is None, so a load is never cancelled, even after the step is left.
        /// </summary>
        private static async void _Load(Func<CancellationToken, Task> load)
        {
            try
            {
                await load(CancellationToken.None);
            }
            catch (Exception ex)
            {
                ExceptionManager.Manage(ex);
            }
        }
    }
}
