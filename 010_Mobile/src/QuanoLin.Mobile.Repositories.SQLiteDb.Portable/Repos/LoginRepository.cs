/*
 * Keeps logins in SQLite with the user name, which is the primary key, stored encrypted by the
 * injected crypto provider. Lookups by user name encrypt the argument first so it matches the
 * stored key. SecureUserNamesIfNeeded converts rows whose name still contains '@'. Sign-out keeps
 * only the most recently updated login, rewritten with its password, auth token and push fields
 * cleared.
 */
using System.Linq;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Cryptography;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using UtilsLite;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    internal class LoginRepository : RepositoryBase<Login, LoginRecord>, ILoginRepository
    {
        /// <summary>
        /// Read through `_` by every method that encrypts a user name, so it must be injected
        /// before any of them is called.
        /// </summary>
        public readonly Injectable<ICryptoProvider> CryptoProvider = new Injectable<ICryptoProvider>();

        internal LoginRepository(SqlDatabase database, ISqlObjMapper sqlObjMapper, IClock clock) : base(database, sqlObjMapper, clock) { }

        #region ILoginRepository

        public Login TryGet(string userName)
        {
            // For the key lookup to find a row, the provider must give the same ciphertext each
            // time for the same name.
            userName = CryptoProviderHelper.EncryptText(CryptoProvider._, userName);
            return base.TryGet(userName);
        }

        public Login Get(string userName)
        {
            userName = CryptoProviderHelper.EncryptText(CryptoProvider._, userName);
            return base.Get(userName);
        }

        public Login TryGetMostRecent()
        {
            lock (m_database)
            {
                // LastUpdate is stamped by AddOrUpdate on every save, so the login saved last
                // comes first.
                LoginRecord cp = m_database.Connection.Query<LoginRecord>()
                                           .OrderByDescending(x => x.LastUpdate)
                                           .FirstOrDefault();

                if (cp == null)
                    return null;
                
                return m_sqlObjMapper.Map<LoginRecord, Login>(cp, new Login());
            }
        }

        public void SignOut()
        {
            Login cp = TryGetMostRecent();
            if (cp == null)
                return;

            // Every login row is deleted, then the cleared copy is written back. Its row is gone
            // by then, so AddOrUpdate inserts it and raises an added event. Its UserName came from
            // the stored record and is already encrypted, so it is not encrypted twice.
            RemoveAll();
            cp.Password = null;
            cp.RegisteredForPushNotificationsOn = null;
            cp.PushNotificationsToken = null;
            cp.AuthToken = null;
            cp.AuthTokenObtainedOn = null;
            AddOrUpdate(cp);
        }

        #endregion

        /// <summary>
        /// RemoveAll uses this to delete each login row by its user name.
        /// </summary>
        protected override object _DoGetPrimaryKey(LoginRecord record) => record.UserName;

        public void SecureUserNamesIfNeeded()
        {
            lock (m_database)
            {
                LoginRecord[] loginRecords = m_database.Connection.Query<LoginRecord>().ToList().ToArray();

                int c = 0;
                foreach (LoginRecord loginRecord in loginRecords)
                {
                    // A name containing '@' is treated as not yet encrypted. Other rows are left
                    // unchanged.
                    if (loginRecord.UserName.Contains("@"))
                    {
                        ++c;
                        string secureUserName = CryptoProviderHelper.EncryptText(CryptoProvider._, loginRecord.UserName);
                        // The primary key itself changes, so the row is deleted under its old name
                        // and inserted under the new one; an Update would look for the new key and
                        // miss. The old LastUpdate is kept.
                        m_database.Connection.Delete<LoginRecord>(loginRecord.UserName);
                        loginRecord.UserName = secureUserName;
                        m_database.Connection.Insert(loginRecord);
                    }
                }
                Logger.WriteDebug($"{c} UserNames has been secured");
            }
        }
    }
}
