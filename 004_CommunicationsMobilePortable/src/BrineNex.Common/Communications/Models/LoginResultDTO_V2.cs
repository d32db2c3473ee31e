using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// What the cloud answers to a successful login.
    /// </summary>
    [DataContract]
    public class LoginResultDTO_V2
    {
        [DataMember(Name = "token")]
        public string AuthToken { get; set; }

        [DataMember(Name = "act")]
        public AccountDTO Account { get; set; }
    }
}
