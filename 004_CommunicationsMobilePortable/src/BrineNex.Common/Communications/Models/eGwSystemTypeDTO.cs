namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The kind of system behind a gateway (values 1..5).
    /// </summary>
    public enum eGwSystemTypeDTO
    {
        Velis = 1
    }
}
