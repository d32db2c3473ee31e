namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// Why a gateway registration failed (values 1..6), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eGwRegistrationFailureDTO
    {
    }
}
