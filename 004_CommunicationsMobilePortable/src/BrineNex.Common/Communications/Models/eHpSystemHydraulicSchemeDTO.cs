namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A heat pump system hydraulic scheme (values 0..5), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eHpSystemHydraulicSchemeDTO
    {
    }
}
