// Stand-in for Android.OS (Android platform): Build, Environment's folder names, Handler/Looper/Message on the stand-in's UI thread, Vibrator, IBinder.
using System;
using QuanoLin.AndroidStandIn;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        O = 26,
        P = 28,
    }

    /// <summary>The phone the app runs on: an Android 9 phone.</summary>
    public static class Build
    {
        public static readonly string Manufacturer = "QuanoLin";
        public static readonly string Model = "Android stand-in";

        public static class VERSION
        {
            public static readonly BuildVersionCodes SdkInt = BuildVersionCodes.P;
        }
    }

    public interface IBinder
    {
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
    }

    public sealed class Looper : Java.Lang.Object
    {
        private static readonly Looper ms_mainLooper = new Looper();

        private Looper()
        {
        }

        public static Looper MainLooper
        {
            get { return ms_mainLooper; }
        }

        /// <summary>The looper of the calling thread: the main looper on the UI thread, none elsewhere.</summary>
        public static Looper MyLooper()
        {
            return Host.UiThread.IsCurrent ? ms_mainLooper : null;
        }
    }

    public sealed class Message : Java.Lang.Object
    {
        public int What { get; set; }

        public int Arg1 { get; set; }

        public int Arg2 { get; set; }

        public Java.Lang.Object Obj { get; set; }

        public static Message Obtain()
        {
            return new Message();
        }

        /// <summary>A copy of the message (Android recycles the original once it is handled).</summary>
        public static Message Obtain(Message orig)
        {
            return new Message { What = orig.What, Arg1 = orig.Arg1, Arg2 = orig.Arg2, Obj = orig.Obj };
        }
    }

    /// <summary>Runs work and messages on the UI thread (the only looper of the stand-in).</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            Host.UiThread.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Host.UiThread.PostDelayed(action, delayMillis);
            return true;
        }

        public Message ObtainMessage(int what, int arg1, int arg2)
        {
            return new Message { What = what, Arg1 = arg1, Arg2 = arg2 };
        }

        public bool SendMessage(Message message)
        {
            Host.UiThread.Post(() => HandleMessage(message));
            return true;
        }

        public virtual void HandleMessage(Message message)
        {
        }
    }

    public sealed class VibrationEffect : Java.Lang.Object
    {
        public const int DefaultAmplitude = -1;

        private VibrationEffect()
        {
        }

        public static VibrationEffect CreateOneShot(long milliseconds, int amplitude)
        {
            return new VibrationEffect();
        }
    }

    /// <summary>The phone's vibrator: present, and does nothing.</summary>
    public sealed class Vibrator : Java.Lang.Object
    {
        internal Vibrator()
        {
        }

        public bool HasVibrator
        {
            get { return true; }
        }

        public void Vibrate(long milliseconds)
        {
        }

        public void Vibrate(VibrationEffect effect)
        {
        }
    }
}
