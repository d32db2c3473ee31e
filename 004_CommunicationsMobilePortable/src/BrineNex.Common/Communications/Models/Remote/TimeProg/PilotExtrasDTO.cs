using System;
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models.Remote.TimeProg
{
    /// <summary>
    /// What an Slp plant driven by a pilot wire adds to its time programme.
    /// </summary>
    [DataContract]
    public class PilotExtrasDTO
    {
        [DataMember(Name = "comfT")]
        public decimal? ComfortTemp { get; set; }

        [DataMember(Name = "reducT")]
        public decimal? ReducedTemp { get; set; }

        /// <summary>
        /// The programme type as the wire carries it: the name of an <see cref="eProgType"/> literal.
        /// </summary>
        [DataMember(Name = "progType")]
        public string ProgTypeAsText { get; set; }

        [DataMember(Name = "quality")]
        public int PilotQuality { get; set; }

        [DataMember(Name = "period")]
        public int PilotPeriodicity { get; set; }

        [DataMember(Name = "hidden")]
        public bool Hidden { get; set; }

        /// <summary>
        /// <see cref="ProgTypeAsText"/> as an enum; default when the text is missing or unknown.
        /// </summary>
        public eProgType ProgType
        {
            get
            {
                eProgType result;
                return Enum.TryParse(ProgTypeAsText, out result) ? result : default(eProgType);
            }
            set { ProgTypeAsText = value.ToString(); }
        }

        #region Nested types

        /// <summary>
        /// The levels the programme switches between (mirrors BrineNex.Common.TimeProg.PilotExtras.eProgType by name).
        /// </summary>
        public enum eProgType
        {
            ComfortEco = 1,
            ComfortFrostProtection,
            ComfortOff,
        }

        #endregion
    }
}
