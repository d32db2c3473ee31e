namespace SQLite
{
    /// <summary>Creates the connections to one SQLite database file</summary>
    public class SQLiteConnectionFactory : ISQLiteConnectionFactory
    {
        private readonly string m_dbFilePath;

        /// <summary>Constructor</summary>
        /// <param name="dbFilePath">The database file, created on the first connection when it does not exist</param>
        public SQLiteConnectionFactory(string dbFilePath)
        {
            m_dbFilePath = dbFilePath;
        }

        public ISQLiteConnection Create()
        {
            return new SQLiteConnection(m_dbFilePath);
        }
    }
}
