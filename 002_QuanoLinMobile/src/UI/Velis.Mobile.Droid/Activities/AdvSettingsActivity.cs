/*
 * Advanced settings screen for the current gateway. It shows the app version and, for water-heater
 * plants only, offers two server actions: deleting the plant and resetting its energy data. Both
 * actions show a cancellable wait dialog and pause data synchronization while the server call
 * runs. Deleting asks for confirmation first; on success it clears the app state and restarts the
 * launcher as the root task. Resetting stays on this screen and only reports failures.
 * Cancellation, lost connectivity and other exceptions are turned into messages instead of being
 * propagated.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;

using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Threading;

using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;

namespace QuanoLin.Mobile
{
	[Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
	public class AdvSettingsActivity : FragmentActivityBase
	{
		// Service injection -----------------
        public readonly Injectable<IDataSynchronizationEngine> DataSynchronizationEngine = new Injectable<IDataSynchronizationEngine>();
        public readonly Injectable<IReportService> ReportService = new Injectable<IReportService>();
        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        /// <summary>
        /// Writable app state, used here to reset it once the server has removed the plant.
        /// </summary>
        public readonly Injectable<AppState> WritableAppState = new Injectable<AppState>();

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// A missing gateway id is logged and the activity finishes at once, since every action
			// here needs that id.
			if (AppState.CurrentGatewayId.IsNullOrBlank())
			{
				Logger.WriteWarning("App was killed by Android");
				Finish();
				return;
			}

			SetContentView(Resource.Layout.AdvSettings);

			FontManager.SetTypefaceRecursive(FindViewById<LinearLayout>(Resource.Id.TopLayout));
			FindViewById<ImageView>(Resource.Id.navIcon).Click += (o, e) =>
			{
				OnBackPressed();
			};

			var buttonReset = FindViewById<Button>(Resource.Id.ResetButton);
			// Both buttons are shown only when the plant type is WaterHeater and are hidden
			// otherwise.
			buttonReset.VisibleOrGone(AppState.WheType == eWheType.WaterHeater);

			var buttonDelete = FindViewById<Button>(Resource.Id.DeleteButton);
			buttonDelete.VisibleOrGone(AppState.WheType == eWheType.WaterHeater);

			buttonDelete.Click += _Handle_DeletePlant_Click;
			buttonReset.Click += _Handle_ResetEnergyData_Click;

			FindViewById<TextView>(Resource.Id.AvailableVersionTextView).Text = Resources.GetString(Resource.String.AppVersionNumber);
		}

		private void _Handle_DeletePlant_Click(object sender, EventArgs e)
		{
            // The deletion runs inside the confirm callback, so nothing happens unless the user
            // confirms.
            MessageBox.ShowConfirm(this, Resources.GetString(Resource.String.ConfirmPlantDelete), async () =>
            {
                // In demo mode the connectivity check is skipped and the removal request is still
                // made.
                if (!AppState.DemoMode && !ConnectivityChecker.IsInternetReachable())
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ConnectionProblems));

                    return;
                }

                await _DeletePlant();
            });
		}

		private async Task _DeletePlant()
		{
            var cancellationTokenSource = new CancellationTokenSource();
            using (MessageBox.ShowWait(this, cancellationTokenSource))
            {
                try
                {
                    // The pause is a using declaration scoped to the try block. It is released
                    // when that block exits, whether by return, by success or by an exception, and
                    // always before any catch runs.
                    using var synchronizationPause = DataSynchronizationEngine._.Pause();
                    var result = await PlantService._.RemovePlant(AppState.AuthToken, AppState.CurrentGatewayId, cancellationTokenSource.Token);
                    if (!result.Success)
                    {
                        MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ErrorOperationNotPossibile));

                        return;
                    }

                    // The reset happens only after the server confirms the removal. StartAsRoot
                    // then clears the task, so no screen of the removed plant remains on the back
                    // stack.
                    WritableAppState._.Reset();

                    AppLauncherActivity.StartAsRoot(this);
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ProcessCancelled));
                }
                catch (Exception ex)
                {
                    ExceptionManager.Manage(ex);

                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ErrorOperationNotPossibile));
                }
            }
        }

        private async void _Handle_ResetEnergyData_Click(object sender, EventArgs e)
        {
            // Demo mode returns at once with no message, unlike deletion, which still proceeds in
            // demo mode.
            if (AppState.DemoMode)
                return;

            if (!ConnectivityChecker.IsInternetReachable())
            {
                MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ConnectionProblems));

                return;
            }

            var cancellationTokenSource = new CancellationTokenSource();
            using (MessageBox.ShowWait(this, cancellationTokenSource))
            {
                try
                {
                    // Sync stays paused only while the reset call runs; a failure message is shown
                    // while still inside the paused block.
                    using (DataSynchronizationEngine._.Pause())
                    {
                        var result = await ReportService._.Reset(AppState.AuthToken, AppState.CurrentGatewayId,
                              cancellationTokenSource.Token);
                        if (!result.Success)
                            MessageBox.ShowError(this, Resources.GetString(Resource.String.ErrorCannotResetEnergyData));
                    }
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ProcessCancelled));
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ConnectionProblems));
                }
                catch (Exception ex)
                {
                    ExceptionManager.Manage(ex);

                    MessageBox.ShowError(this, Resources.GetString(Resource.String.ErrorCannotResetEnergyData));
                }
            }
        }
	}
}
