namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// The authentication of a WEP network.
    /// </summary>
    public enum eWepAuth : byte
    {
        Open = 0,
        SharedKey = 1
    }
}
