using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models.Velis
{
    /// <summary>
    /// A step of a plant's function curve (e.g. water temperature against showers).
    /// </summary>
    [DataContract]
    public class FuncStepItemDTO
    {
        [DataMember(Name = "type")]
        public eFuncStepTypeDTO Type { get; set; }

        [DataMember(Name = "x")]
        public decimal X { get; set; }

        [DataMember(Name = "y")]
        public decimal Y { get; set; }
    }
}
