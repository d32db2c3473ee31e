/*
 * View model for editing the electricity cost and currency of the plant tied to the current
 * gateway. It fills its editable fields from the plant in the local database when constructed, and
 * again whenever a database event reports a plant whose gateway matches the current one.
 * Validation checks the cost text. The Save command parses and rounds the cost, sends it and the
 * currency through the plant service, shows a message on failure or cancellation, and then reloads
 * the fields from the database. StartListeningDbEvents and StopListeningDbEvents attach and detach
 * the database event handlers.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using BrineNex.Mobile.Presentation.Reports;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Presentation.Reports;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Injection;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Events;
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Presentation.Interfaces.Localization;

namespace QuanoLin.Mobile.Presentation.Reports
{
    public class CurrencySettingViewModel : VwModelWithMessage, IDbEventsObserver
    {
        
        #region Properties

        public ObservablePropertyEx<string> ElectricCost { get; protected set; }
        public ObservableProperty<eCurrency> Currency { get; protected set; }
        public ObservableProperty<string> CurrencySymbolOnKwhFormatted { get; protected set; }
        public ObservableProperty<bool> HasElectricitySection { get; protected set; }

        public IMvvmCommand Save { get; protected set; }
        public ObservableProperty<bool> IsSaving { get; protected set; }

        #endregion

        #region Members

        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();
        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
        public readonly Injectable<ICurrencySettingsTextProvider> TextProvider = new Injectable<ICurrencySettingsTextProvider>();

        private readonly CultureInfo culture = CultureInfo.InvariantCulture;

        #endregion

        public CurrencySettingViewModel()
        {
            //register commands
            this.Command(x => x.Save).Enabled(x => true).Execute(_Save);
            // With a blank gateway id nothing is loaded, and the fields keep their initial values.
            var gatewayId = AppState._.CurrentGatewayId;
            if (!gatewayId.IsNullOrBlank())
            {
                var plant = Database._.Plants.Get(gatewayId);
                _Refresh(plant);
            }
            // The unit label is recomputed whenever Currency changes: the currency symbol followed
            // by "/kWh".
            this.Compute(x => x.CurrencySymbolOnKwhFormatted).DependsOn(x => x.Currency).Apply(_CurrencySymbolOnKwhFormatted);
        }

        protected override void _DoValidate()
        {
            if (this.HasElectricitySection.Value)
            {
                // The cost is validated only while the electricity section is shown, and _Refresh
                // always shows it.
                if (this.ElectricCost.Value.IsNullOrBlank())
                {
                    this.ElectricCost.ErrorText.Value = TextProvider._.ElectricCostMustBeFilled;
                }
                else if (this.ElectricCost.Value.Substring(0, 1).Contains("-"))
                {
                    // Only the first character is checked for a minus sign, so "-3" gets the
                    // positive-number error before any parsing.
                    this.ElectricCost.ErrorText.Value = TextProvider._.ElectricCostMustBeAPositiveNumber;
                }
                else
                {
                    decimal parsedCost;
                    // With only AllowDecimalPoint and the invariant culture, "2.50" parses, but
                    // "2,50", "1 000" and text with spaces do not.
                    if (!Decimal.TryParse(this.ElectricCost.Value, NumberStyles.AllowDecimalPoint, culture, out parsedCost))
                    {
                        this.ElectricCost.ErrorText.Value = TextProvider._.ElectricCostMustBeADecimalNumber;
                    }
                }
            }
        }

        private String _CurrencySymbolOnKwhFormatted(CurrencySettingViewModel arg)
        {
            return CurrencyHelper.GetCurrencySymbol(arg.Currency.Value) + "/kWh"; 
        }

        private async void _Save(object[] obj)
        {
            //cancellation token:
            var ct = CancellationToken.None;
            // The command arguments may carry a CancellationToken. The first one found is passed
            // to the service; otherwise none is used.
            if(obj.OfType<CancellationToken>().Any())
            {
                ct = obj.OfType<CancellationToken>().First();
            }
            try
            {
                IsSaving.Value = true;
                double cost;
                // The parse result is not checked, and on failure cost is 0.
                Double.TryParse(this.ElectricCost.Value, NumberStyles.AllowDecimalPoint, culture, out cost);

                // The cost is null when the section is hidden. Otherwise it is rounded to the
                // currency's decimal count, so 0.2345 with 2 decimals becomes 0.23.
                var consumptionDto = new ConsumptionsSettingsDTO()
                {
                    ElectricityCost = this.HasElectricitySection.Value ? new double?(Math.Round(cost, CurrencyHelper.Decimals(this.Currency.Value))) : null,
                    Currency = EnumMapper.Map(this.Currency.Value).To<eCurrencyDTO>(false),
                };
                var serviceResult = await PlantService._.SetConsumptionsSettings(AppState._.AuthToken, AppState._.CurrentGatewayId, consumptionDto, ct);

                // A result that is not a success shows the server error message. No exception is
                // raised.
                if (!serviceResult.Success)
                {
                    ObservablePropertyHelper.Show(this.UserMessage, TextProvider._.ServerError);
                }
            }
            catch (TaskCanceledException)
            {
                ObservablePropertyHelper.Show(this.UserMessage, TextProvider._.OperationAborted);
            }
            catch (InternetUnreachableException)
            {
                //error showing
                ObservablePropertyHelper.Show(this.UserMessage, TextProvider._.InternetUnreachableError);
            }
            finally
            {
                // This runs after success, failure or cancellation. It clears the saving flag and
                // reloads the fields from the stored plant, which replaces any edits the database
                // does not hold.
                IsSaving.Value = false;
                _Refresh();
            }
        }

        private void _Refresh()
        {
            // The current gateway id is read from a snapshot of the app state.
            var appState = AppState._.TakeSnapshot();
            var plant = Database._.Plants.Get(appState.CurrentGatewayId);
            _Refresh(plant);
        }

        private void _Refresh(Plant plant)
        {
            // A stored cost is shown with two decimals in invariant format, so 0.5 becomes "0.50".
            // A null cost shows as empty text.
            this.ElectricCost.Value = plant.ElectricityCost.HasValue ? plant.ElectricityCost.Value.ToString("F2", culture) : String.Empty;
            this.Currency.Value = plant.Currency;
            this.HasElectricitySection.Value = true;
        }

        private void _Handle_Database_EntityAddedOrUpdated(object sender, EventArgs<IEntity> e)
        {
            var plant = e.Value as Plant;
            if (plant != null)
            {
                var appState = AppState._.TakeSnapshot();
                // Events for plants of other gateways are ignored.
                if (plant.GatewayId == appState.CurrentGatewayId)
                {
                    _Refresh(plant);
                }
            }
        }

        public void StartListeningDbEvents()
        {
            // Detaching first means repeated calls never add the handlers twice, so each event
            // refreshes the fields only once.
            StopListeningDbEvents();
            Database._.EntityAdded += _Handle_Database_EntityAddedOrUpdated;
            Database._.EntityChanged += _Handle_Database_EntityAddedOrUpdated;
            //refresh values
            _Refresh();
        }

        public void StopListeningDbEvents()
        {
            Database._.EntityAdded -= _Handle_Database_EntityAddedOrUpdated;
            Database._.EntityChanged -= _Handle_Database_EntityAddedOrUpdated;
        }
    }
}
