namespace QuanoLin.Mobile.Demo
{
    /// <summary>
    /// Since there are differences between Platforms, it is advised to use the <see cref="DemoBootstrapper"/>
    /// only for be DEV and Test platforms. <br />
    /// Use the <see cref="QuanoLin.Mobile.Android.Bootstrapper"/> or <see cref="QuanoLin.Mobile.iOS.Bootstrapper"/>
    /// for Production.
    /// </summary>
    public class DebugDemoBootstrapper: DemoBootstrapper
    {
        public DebugDemoBootstrapper() : base() {}
    }
}
