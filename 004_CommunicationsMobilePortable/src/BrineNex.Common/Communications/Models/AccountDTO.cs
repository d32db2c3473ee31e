/*
 * The class is a data contract in which each member's wire name equals its property name, so the
 * JSON keys read like the C# properties. Renaming a property while keeping its Name still leaves
 * the wire format unchanged.
 */
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The user's account as the cloud gives it at login and takes it back when the profile is edited.
    /// </summary>
    [DataContract]
    public class AccountDTO
    {
        [DataMember(Name = "FirstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "LastName")]
        public string LastName { get; set; }

        /// <summary>
        /// The three password members are plain strings carried next to the profile fields in the
        /// same object.
        /// </summary>
        [DataMember(Name = "OldPassword")]
        public string OldPassword { get; set; }

        [DataMember(Name = "NewPassword")]
        public string NewPassword { get; set; }

        [DataMember(Name = "ConfirmPassword")]
        public string ConfirmPassword { get; set; }

        [DataMember(Name = "SecondaryEmail")]
        public string SecondaryEmail { get; set; }

        [DataMember(Name = "Phone")]
        public string Phone { get; set; }

        [DataMember(Name = "MobilePhone")]
        public string MobilePhone { get; set; }

        [DataMember(Name = "CountryCode")]
        public string CountryCode { get; set; }

        /// <summary>
        /// When the member is missing on input, the data contract leaves it at false.
        /// </summary>
        [DataMember(Name = "AcceptTermsAndCondsOfGdpr")]
        public bool AcceptTermsAndCondsOfGdpr { get; set; }

        /// <summary>
        /// This is a nested object in the GmapsCountryBoundsDTO contract, with its own short member
        /// names.
        /// </summary>
        [DataMember(Name = "CountryBounds")]
        public GmapsCountryBoundsDTO CountryBounds { get; set; }
    }
}
