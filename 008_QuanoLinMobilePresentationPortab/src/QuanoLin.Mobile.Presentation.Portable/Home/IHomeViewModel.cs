/*
 * Read-only home screen state: power, plant mode, eco flag, an enabled flag per mode button,
 * requested and available showers, heating, water temperature, and remaining-time text with its
 * visibility. Commands come through the registry inherited from IViewModel<eHomeCmdId>.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Presentation.Home
{
	public interface IHomeViewModel : IViewModel<eHomeCmdId>, IViewModel
	{
		bool On { get; }

		eVelisPlantMode PlantMode { get; }

		bool EcoActive { get; }

		bool EcoButtonEnabled { get; }

		bool ProgButtonEnabled { get; }

		bool ManualButtonEnabled { get; }

		bool NightButtonEnabled { get; }
        
        int RequestedShowers { get; }

        int AvailableShowers { get; }

        bool Heating { get; }

        decimal WaterTemperature { get; }

        string RemainingTimeText { get; }

        bool RemainingTimeVisible { get; }

        bool IsMissingPlant { get; }
	}
}
