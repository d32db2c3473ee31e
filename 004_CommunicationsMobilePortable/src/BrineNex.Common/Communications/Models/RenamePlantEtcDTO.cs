namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A plant's new name and address.
    /// </summary>
    public class RenamePlantEtcDTO
    {
        public string Name { get; set; }

        public string Street { get; set; }

        public string PostalCode { get; set; }
    }
}
