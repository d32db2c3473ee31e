namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A country a plant can stand in, and which parts of its address the user must enter.
    /// </summary>
    public class CountryDTO
    {
        public string Code { get; set; }

        public string DisplayName { get; set; }

        public bool EnteringCityEnabled { get; set; }

        public bool EnteringAddressEnabled { get; set; }

        public CountryDTO CloneMe()
        {
            return (CountryDTO)MemberwiseClone();
        }
    }
}
