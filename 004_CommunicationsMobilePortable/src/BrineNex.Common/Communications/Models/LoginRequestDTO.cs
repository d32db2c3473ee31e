using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// What the app sends to sign a user in.
    /// </summary>
    [DataContract]
    public class LoginRequestDTO
    {
        [DataMember(Name = "usr")]
        public string UserName { get; set; }

        [DataMember(Name = "pwd")]
        public string Password { get; set; }

        [DataMember(Name = "imp")]
        public bool Impersonate { get; set; }

        [DataMember(Name = "notTrack")]
        public bool NotTrack { get; set; }
    }
}
