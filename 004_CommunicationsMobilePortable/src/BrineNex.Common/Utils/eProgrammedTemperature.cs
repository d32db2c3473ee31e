namespace BrineNex.Common.Utils
{
    /// <summary>
    /// The temperature ids of the slices of an Slp time programme.
    /// </summary>
    public enum eProgrammedTemperature
    {
        Reduced = 0
    }
}
