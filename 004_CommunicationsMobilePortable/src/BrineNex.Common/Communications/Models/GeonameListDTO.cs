using System.Collections.Generic;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A list of geonames divisions or cities (the site screens fill their lists with it).
    /// </summary>
    public class GeonameListDTO
    {
        public List<GeonameDTO> Items { get; set; }
    }
}
