namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The operating system of the phone (values 1..2).
    /// </summary>
    /// <remarks>
    /// The code spells Android both ways.
    /// </remarks>
    public enum eMobileOperatingSystemDTO
    {
        Android = 1,
        ANDROID = Android
    }
}
