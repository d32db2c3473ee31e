/*
 * Caches logins by plain-text user name in front of a login repository that is queried with
 * encrypted user names. Each lookup checks m_dictionary under the database lock. On a miss, it
 * encrypts the user name with the injected crypto provider, asks the decorated repository, and
 * stores a clone of any hit. The most recent login shares the same dictionary under a sentinel
 * key. Any Login added, changed or removed in the database, and any sign-out, clears the whole
 * dictionary, so entries are never updated one by one.
 */
using System;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Cryptography;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite;

namespace QuanoLin.Mobile.Repositories.RepoCache
{
    public class LoginRepositoryCache : RepositoryCacheBase<Login>, ILoginRepository
    {
        /// <summary>
        /// Sentinel key kept in m_dictionary beside user names, so every clear of the dictionary
        /// also drops the cached most-recent login.
        /// </summary>
        private const string k_mostRecentKey = "__MOSTR_RECENT__";
        public readonly Injectable<ICryptoProvider> CryptoProvider = new Injectable<ICryptoProvider>();

        #region Construction

        public LoginRepositoryCache(IRepository<Login> decoratedObj)
            : base(decoratedObj)
        {
            m_database.EntityAdded += _Handle_Database_EntityCrud;
            m_database.EntityChanged += _Handle_Database_EntityCrud;
            m_database.EntityRemoved += _Handle_Database_EntityCrud;
        }

        /// <summary>
        /// The whole dictionary is cleared rather than one entry, since it holds both user-name
        /// keys and the most-recent sentinel; events for entities that are not Login leave the
        /// cache untouched.
        /// </summary>
        private void _Handle_Database_EntityCrud(object sender, EventArgs<IEntity> e)
        {
            if (e.Value is Login)
                lock (m_database) m_dictionary.Clear();
        }

        #endregion

        /// <summary>
        /// Convenience conversion of M_decoratedObj to Login repository
        /// </summary>
        private ILoginRepository _DecoratedObj { get { return (ILoginRepository)m_decoratedObj; } }

        #region Overrides of RepositoryCacheBase<Login>

        protected override void _DoAddToCache(Login entity)
        {
            // m_dictionary is a dictionary of username -> login.
        }

        protected override void _DoRemoveFromCache(Login entity)
        {
            // m_dictionary is a dictionary of username -> login.
        }
        #endregion

        #region Implementation of ILoginRepository

        public Login TryGet(string userName)
        {
            lock (m_database)
            {
                // A cached hit returns a clone, so callers never change the stored instance.
                var result = m_dictionary.GetValueOrDefault(userName, Null.OfType<Login>);
                if (result != null)
                    return result.CloneMe();
                // The decorated repository is asked with the encrypted user name, while the plain
                // name is kept only as the cache key.
                var encrypted = CryptoProviderHelper.EncryptText(CryptoProvider._, userName);
                result = m_decoratedObj.TryGet(encrypted);

                // Add by key users
                if (result != null)
                    m_dictionary[userName] = result.CloneMe();
                return result;
            }
        }

        public Login Get(string userName)
        {
            // Database returns m_database, so this takes the same lock as the other methods.
            lock (Database)
            {
                var result = m_dictionary.GetValueOrDefault(userName, Null.OfType<Login>);
                if (result != null)
                    return result.CloneMe();
                var encrypted = CryptoProviderHelper.EncryptText(CryptoProvider._, userName);
                result = m_decoratedObj.Get(encrypted);

                // Add by key users
                if (result != null)
                    m_dictionary[userName] = result.CloneMe();
                return result;
            }
        }

        public Login TryGetMostRecent()
        {
            lock (m_database)
            {
                Login cachedValue;
                m_dictionary.TryGetValue(k_mostRecentKey, out cachedValue);
                if (cachedValue != null)
                    return cachedValue.CloneMe();

                // On a miss the decorated repository decides which login is most recent; a null
                // result is not cached, so later calls ask it again.
                var result = _DecoratedObj.TryGetMostRecent();

                if (result != null)
                    m_dictionary[k_mostRecentKey] = result.CloneMe();

                return result;
            }
        }

        public void SignOut()
        {
            lock (m_database)
            {
                // The cache is emptied before the sign-out is forwarded, so no cached login of the
                // signed-out user stays reachable.
                m_dictionary.Clear();
                _DecoratedObj.SignOut();
            }
        }

        public void SecureUserNamesIfNeeded()
        {
            lock (m_database)
                _DecoratedObj.SecureUserNamesIfNeeded();
        }

        #endregion
    }
}
