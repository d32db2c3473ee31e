/*
 * Reports signs that the device is rooted by running the root checks of the RootBeer library
 * against the application context. CrackSymptoms returns the name of each check that fired.
 * IsCracked is true when that sequence has at least one item. _RootBeer is an iterator, so its
 * checks run when the returned sequence is enumerated, and again on every fresh enumeration.
 */
using QuanoLin.Mobile.Core.Infrastructure;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Com.Pelmelia.Rootbeer;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Infrastructure
{
    public class CrackDetector : DiagnosableObject, ICrackDetector
    {
        public IEnumerable<string> CrackSymptoms()
        {
            IEnumerable<string> symptoms = null;

            try
            {
                symptoms = _RootBeer(Application.Context);
            }
            catch (System.Exception e)
            {
                ExceptionManager.Manage(e);
            }

            // symptoms stays null only when the catch ran, and then an empty list is returned so
            // callers can always enumerate the result.
            return symptoms ?? new List<string>();
        }

        private static IEnumerable<string> _RootBeer(Context ctx)
        {
            var beer = new RootBeer(ctx);

            // The individual checks run only when IsRooted is true; otherwise the sequence is
            // empty. Each yielded string is the check method's own name via nameof, for example
            // "CheckForSuBinary".
            if (beer.IsRooted)
            {
                if (beer.DetectRootManagementApps())
                {
                    yield return nameof(beer.DetectRootManagementApps);
                }

                if (beer.DetectPotentiallyDangerousApps())
                {
                    yield return nameof(beer.DetectPotentiallyDangerousApps);
                }

                if (beer.DetectTestKeys())
                {
                    yield return nameof(beer.DetectTestKeys);
                }

                if (beer.CheckForBusyBoxBinary())
                {
                    yield return nameof(beer.CheckForBusyBoxBinary);
                }

                if (beer.CheckForSuBinary())
                {
                    yield return nameof(beer.CheckForSuBinary);
                }

                if (beer.CheckSuExists())
                {
                    yield return nameof(beer.CheckSuExists);
                }

                if (beer.CheckForRWPaths())
                {
                    yield return nameof(beer.CheckForRWPaths);
                }

                if (beer.CheckForDangerousProps())
                {
                    yield return nameof(beer.CheckForDangerousProps);
                }

                if (beer.CheckForRootNative())
                {
                    yield return nameof(beer.CheckForRootNative);
                }

                if (beer.DetectRootCloakingApps())
                {
                    yield return nameof(beer.DetectRootCloakingApps);
                }

                if (beer.CheckForMagiskBinary())
                {
                    yield return nameof(beer.CheckForMagiskBinary);
                }             
            }
        }

        public bool IsCracked()
        {
            // Any stops pulling at the first item, so checks after the first one that fires are
            // not run by this call.
            return CrackSymptoms().Any();
        }
    }
}
