// Stand-in for Android.Views.InputMethods (Android platform): the soft keyboard, which the console phone does not show.
using System;
using Android.OS;

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        Done = 6,
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
    }

    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager()
        {
        }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            return true;
        }
    }
}
