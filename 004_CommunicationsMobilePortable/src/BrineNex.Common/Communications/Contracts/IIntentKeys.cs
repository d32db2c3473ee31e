namespace BrineNex.Common.Communications.Contracts
{
    /// <summary>
    /// The keys of the extras the launcher passes on to the sign-in screens.
    /// </summary>
    public interface IIntentKeys
    {
        /// <summary>
        /// True when the launcher goes on to the sign-in screen because a user signed in on this phone before.
        /// </summary>
        const string SetSignThrough = "SetSignThrough";
    }
}
