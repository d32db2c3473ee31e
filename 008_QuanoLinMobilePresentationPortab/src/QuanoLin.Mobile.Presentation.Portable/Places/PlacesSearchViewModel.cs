/*
 * Each change of Input starts a Places autocomplete request and cancels the one before it. The
 * suggestions go into Items, and FetchingItems is true while the request runs. SelectPlace takes
 * an index into Items, requests that place's details and publishes its coordinates, formatted
 * address and street as SelectedPlace. Only the newest search may set Items or clear
 * FetchingItems; m_searchCancellation tracks which search that is. A lost connection increments
 * InternetUnreachableCount instead of surfacing an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace QuanoLin.Mobile.Presentation.Places
{
    /// <summary>
    /// The address search of the map screen (PlacesSearchActivity): the places Google suggests for the typed text,
    /// and the position of the one the user picks.
    /// </summary>
    public class PlacesSearchViewModel : VwModel
    {
        /// <summary>
        /// The source of the newest search. _Search compares it by reference to tell whether a
        /// search that is finishing is still the current one.
        /// </summary>
        private CancellationTokenSource m_searchCancellation;

        public readonly Injectable<IGoogleMapsApiRestMethodFactory> RestMethodFactory = new Injectable<IGoogleMapsApiRestMethodFactory>();

        public ObservableProperty<string>                           Input                    { get; protected set; }
        public ObservableProperty<IList<PlacesResponseDTO.ItemDTO>> Items                    { get; protected set; }
        public ObservableProperty<bool>                             FetchingItems            { get; protected set; }
        public ObservableProperty<MyPlace>                          SelectedPlace            { get; protected set; }
        public ObservableProperty<int>                              InternetUnreachableCount { get; protected set; }

        public IMvvmCommand                                         Clear                    { get; protected set; }
        public IMvvmCommand                                         SelectPlace              { get; protected set; }

        public PlacesSearchViewModel()
        {
            // Every change, including one made by Clear, runs a search through the handler below.
            Input.Changed += _Handle_Input_Changed;

            this.Command(x => x.Clear)
                .DependsOn(x => x.Input)
                .Enabled(x => !x.Input.Value.IsNullOrEmpty())
                .Execute(_Clear);

            // Enabled only while there is at least one suggestion to pick.
            this.Command(x => x.SelectPlace)
                .DependsOn(x => x.Items)
                .Enabled(x => x.Items.Value != null && x.Items.Value.Any())
                .Execute(_SelectPlace);
        }

        #region Commands

        private void _Clear(object[] obj)
        {
            Input.Value = string.Empty;
        }

        private async void _SelectPlace(object[] obj)
        {
            // The first argument is the row index in Items. Convert accepts either a boxed number
            // or a numeric string.
            var index = Convert.ToInt32(obj.First());
            var item = Items.Value[index];

            try
            {
                var method = RestMethodFactory._.Create<PlaceDetailsResponseDTO>("place/details/json?placeid=" + Uri.EscapeDataString(item.PlaceId));
                // Runs with no cancellation: a new input does not stop a details request that is
                // already in flight.
                var result = await method.ExecuteGetAsync(AuthToken.None, CancellationToken.None);

                var details = result.Success ? result.Result?.Result : null;
                // A failed call, or a place without a location, leaves SelectedPlace unchanged and
                // shows no message.
                if (details?.Geometry?.Location == null)
                {
                    return;
                }

                SelectedPlace.Value = new MyPlace
                {
                    Latitude = details.Geometry.Location.Latitude,
                    Longitude = details.Geometry.Location.Longitude,
                    FullAddress = details.FormattedAddress,
                    Street = _Street(details)
                };
            }
            catch (InternetUnreachableException)
            {
                InternetUnreachableCount.Value++;
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Builds the street from the address components typed route and street_number. Route R
        /// with number N gives "R N". A route alone gives R. Without a route the result is null,
        /// even when a number exists.
        /// </summary>
        private static string _Street(PlaceDetailsResponseDTO.ResultDTO details)
        {
            var components = details.AddressComponents.EmptyIfNull();
            var route = components.FirstOrDefault(x => x.Types.EmptyIfNull().Contains("route"));
            var number = components.FirstOrDefault(x => x.Types.EmptyIfNull().Contains("street_number"));

            if (route == null)
            {
                return null;
            }

            return number == null ? route.LongName : route.LongName + " " + number.LongName;
        }

        private async Task _Search(string input)
        {
            // The previous search is cancelled first, even when the new input is blank.
            m_searchCancellation?.Cancel();

            // Blank or whitespace-only input clears the suggestions without sending a request.
            if (input.IsNullOrBlank(true))
            {
                Items.Value = null;
                FetchingItems.Value = false;
                return;
            }

            var cancellation = new CancellationTokenSource();
            m_searchCancellation = cancellation;
            FetchingItems.Value = true;
            try
            {
                var method = RestMethodFactory._.Create<PlacesResponseDTO>("place/autocomplete/json?input=" + Uri.EscapeDataString(input));
                var result = await method.ExecuteGetAsync(AuthToken.None, cancellation.Token);

                // a later input has its own search
                if (cancellation.IsCancellationRequested)
                {
                    return;
                }

                // A failed response clears the suggestions rather than keeping the previous list.
                Items.Value = result.Success ? result.Result?.Items : null;
            }
            catch (TaskCanceledException)
            {
            }
            catch (InternetUnreachableException)
            {
                InternetUnreachableCount.Value++;
            }
            finally
            {
                // Only the search that is still current clears FetchingItems. An older search
                // finishing late leaves the newer search's flag alone.
                if (m_searchCancellation == cancellation)
                {
                    FetchingItems.Value = false;
                }
            }
        }

        /// <summary>
        /// This is an async void event handler, so nothing awaits it. Exceptions from the search
        /// are therefore caught here and passed to ExceptionManager.
        /// </summary>
        private async void _Handle_Input_Changed(object sender, EventArgs e)
        {
            try
            {
                await _Search(Input.Value);
            }
            catch (Exception ex)
            {
                ExceptionManager.Manage(ex);
            }
        }

        #endregion
    }
}
