namespace BrineNex.Common.Communications.Contracts
{
    /// <summary>
    /// The user name and password a user signs in with.
    /// </summary>
    public class UserCredentials
    {
        public string Username { get; set; }

        public string Password { get; set; }
    }
}
