/*
 * Login repository with lookup by user name, a most-recent lookup, sign-out and user-name
 * securing.
 */
namespace QuanoLin.Mobile.Entities.Repos
{
    public interface ILoginRepository : IRepository<Login>
    {
        Login TryGet(string userName);

        Login Get(string userName);

        Login TryGetMostRecent();

        void SignOut();

        void SecureUserNamesIfNeeded();
    }
}
