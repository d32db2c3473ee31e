// Stand-in for Android.Runtime (Xamarin.Android's interop): the JNI handle constructor's enum, the binding attributes, the
// wrapper of .NET objects handed to Java, ResourceIdManager.
using System;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor | AttributeTargets.Field)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>Xamarin's wrapper of a .NET object handed to Java (an item of an ArrayAdapter): internal, as in Xamarin.Android.</summary>
    internal sealed class JavaObject : Java.Lang.Object
    {
        public JavaObject(object instance) : base(instance)
        {
            Instance = instance;
        }

        public object Instance { get; }
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// On a phone this makes the app's Resource class copy its ids into its libraries' Resource classes; here
        /// QuanoLin.AndroidStandIn.Host.RegisterResources does that, so this does nothing.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}
