namespace BrineNex.Common.Communications.Contracts
{
    /// <summary>
    /// Why launching the app for a signed-in user did not go on; the default value is none of them.
    /// </summary>
    public enum ELaunchResult
    {
        Cancelled = 1
    }
}
