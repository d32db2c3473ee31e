using System;
using System.Collections.Generic;
using Android.Content.PM;

namespace UtilsLite.Droid.RuntimePermissions
{
/// <summary>
/// Service for granting or denying android runtime permissions
/// DON'T FORGET TO define the permissions in your android manifest
/// </summary>
public interface IRuntimePermissionsServiceImpl
{
    /// <summary>
    /// Runs System.Threading.ManualResetEvent.WaitOne() on the current thread, so u can
    /// wait for the result comming back from the app thread
    /// </summary>
    /// <param name="permissions">list of permissions to request</param>
    /// <param name="callback">is called with the list of permissions that are granted, all others were denied</param>
    void RequestPermissions(IEnumerable<string> permissions, Action<IEnumerable<string>> callback);

    void OnRequestPermissionsResult(
        int requestCode,
        string[] permissions,
        Permission[] grantResults);
}
}
