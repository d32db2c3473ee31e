/*
 * Gives view models injectable slots for a plant service, the app environment and read-only app
 * state, plus a read-back delay taken from that state.
 */
namespace QuanoLin.Mobile.Presentation {
	using QuanoLin.Mobile.Communications;
	using QuanoLin.Mobile.Core;
	using QuanoLin.Mobile.Core.Infrastructure;
	using QuanoLin.Mobile.Core.Services;
	using QuanoLin.Mobile.Entities;
	using UtilsLite;
	using UtilsLite.Diagnostics;
	using UtilsLite.Patterns;

	public abstract class ViewModelBase : DiagnosableObject {
		protected int _ReadBackDelay {
			// Both branches of the conditional give 1, so the result is 1000 in demo and normal
			// mode alike.
			get { return (AppState._.DemoMode ? 1 : 1) * 1000; }
		}

		public readonly Injectable<IPlantService> PlantService =
			new Injectable<IPlantService>();
		public readonly Injectable<IAppEnvironment> AppEnvironment =
			new Injectable<IAppEnvironment>();
		public readonly Injectable<ReadOnlyAppState> AppState =
			new Injectable<ReadOnlyAppState>();
	}
}
