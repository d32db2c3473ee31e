/*
 * Stores and reads mapped classes through a single open Microsoft.Data.Sqlite connection. Each
 * public operation gets the TableMapping of the type, builds the SQL text with quoted table and
 * column names, and passes the values as positional parameters @p0, @p1 and so on through
 * _Command. Reads go through _Select, which fills new instances from the rows. The transaction
 * field is state shared by all commands: BeginTransaction sets it, Commit or Rollback clears it,
 * and every command created in between is enlisted in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace SQLite
{
    /// <summary>A connection to an SQLite database file, storing the classes marked with the SQLite attributes</summary>
    public class SQLiteConnection : ISQLiteConnection
    {
        #region Fields

        private readonly SqliteConnection m_connection;
        /// <summary>
        /// Null when no transaction is active; _Command assigns it to every command it creates.
        /// </summary>
        private SqliteTransaction m_transaction;

        #endregion

        #region Constructors

        /// <summary>Opens the database file, creating it when it does not exist</summary>
        public SQLiteConnection(string dbFilePath)
        {
            var builder = new SqliteConnectionStringBuilder
            {
                DataSource = dbFilePath,
                Mode = SqliteOpenMode.ReadWriteCreate,
                Pooling = false
            };
            m_connection = new SqliteConnection(builder.ToString());
            m_connection.Open();
        }

        #endregion

        #region Transactions

        public void BeginTransaction()
        {
            // Only one transaction at a time: a second BeginTransaction throws instead of nesting.
            if (m_transaction != null)
                throw new InvalidOperationException("A transaction is already active");
            m_transaction = m_connection.BeginTransaction();
        }

        public void Commit()
        {
            _EndTransaction().Commit();
        }

        public void Rollback()
        {
            _EndTransaction().Rollback();
        }

        private SqliteTransaction _EndTransaction()
        {
            if (m_transaction == null)
                throw new InvalidOperationException("No transaction is active");
            // The field is cleared before Commit or Rollback runs, so even if that call throws, a
            // new BeginTransaction is allowed afterwards.
            SqliteTransaction transaction = m_transaction;
            m_transaction = null;
            return transaction;
        }

        #endregion

        #region ISQLiteConnection

        public int CreateTable<T>()
        {
            TableMapping map = TableMapping.For(typeof(T));
            // The returned count comes from the CREATE TABLE alone; the index statements' results
            // are dropped. Each index is named table_column, e.g. table "Room" and column "Name"
            // give "Room_Name". IF NOT EXISTS lets the call be repeated on an existing table
            // without failing.
            int result = _Execute("CREATE TABLE IF NOT EXISTS \"" + map.TableName + "\" (" +
                                  string.Join(", ", map.Columns.Select(c => c.Declaration())) + ")");
            foreach (ColumnMapping column in map.Columns.Where(c => c.Index != null))
            {
                _Execute("CREATE " + (column.Index.Unique ? "UNIQUE " : "") + "INDEX IF NOT EXISTS \"" +
                         map.TableName + "_" + column.Name + "\" ON \"" + map.TableName + "\" (\"" + column.Name + "\")");
            }
            return result;
        }

        public int Delete<T>(object id)
        {
            TableMapping map = TableMapping.For(typeof(T));
            ColumnMapping pk = map.RequirePrimaryKey();
            return _Execute("DELETE FROM \"" + map.TableName + "\" WHERE \"" + pk.Name + "\" = @p0", pk.ToDb(id));
        }

        public int Insert(object entity)
        {
            TableMapping map = TableMapping.For(entity.GetType());
            // Auto-increment columns are left out so SQLite assigns them. Parameter @pi matches
            // the column at index i of this array, for both the column list and the values.
            ColumnMapping[] columns = map.Columns.Where(c => !c.IsAutoIncrement).ToArray();
            int result = _Execute("INSERT INTO \"" + map.TableName + "\" (" +
                                  string.Join(", ", columns.Select(c => "\"" + c.Name + "\"")) + ") VALUES (" +
                                  string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")",
                                  columns.Select(c => c.GetValue(entity)).ToArray());

            ColumnMapping autoIncrement = map.Columns.FirstOrDefault(c => c.IsAutoIncrement);
            if (autoIncrement != null)
            {
                // last_insert_rowid returns the rowid of the latest insert on this connection. It
                // is written back into the entity's auto-increment property.
                using (SqliteCommand command = _Command("SELECT last_insert_rowid()"))
                    autoIncrement.SetValue(entity, command.ExecuteScalar());
            }
            return result;
        }

        public T Find<T>(object id) where T : new()
        {
            TableMapping map = TableMapping.For(typeof(T));
            ColumnMapping pk = map.RequirePrimaryKey();
            // When no row matches, FirstOrDefault gives default(T), which is null for a class.
            return _Select<T>("SELECT * FROM \"" + map.TableName + "\" WHERE \"" + pk.Name + "\" = @p0", pk.ToDb(id)).FirstOrDefault();
        }

        public int Update(object entity)
        {
            TableMapping map = TableMapping.For(entity.GetType());
            ColumnMapping pk = map.RequirePrimaryKey();
            // All non-key columns are set, and the key value is appended last. For example, three
            // non-key columns give SET ... @p0, @p1, @p2 and WHERE key = @p3.
            ColumnMapping[] columns = map.Columns.Where(c => !c.IsPrimaryKey).ToArray();
            return _Execute("UPDATE \"" + map.TableName + "\" SET " +
                            string.Join(", ", columns.Select((c, i) => "\"" + c.Name + "\" = @p" + i)) +
                            " WHERE \"" + pk.Name + "\" = @p" + columns.Length,
                            columns.Select(c => c.GetValue(entity)).Concat(new[] { pk.GetValue(entity) }).ToArray());
        }

        public IEnumerable<T> All<T>() where T : new()
        {
            return _Select<T>("SELECT * FROM \"" + TableMapping.For(typeof(T)).TableName + "\"");
        }

        public IQuery<T> Query<T>() where T : new()
        {
            // Hands TableQuery a delegate rather than rows; the table is read through All whenever
            // that delegate is invoked.
            return new TableQuery<T>(() => All<T>());
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            // An active transaction is rolled back before the connection is disposed.
            if (m_transaction != null)
                Rollback();
            m_connection.Dispose();
        }

        #endregion

        #region Commands

        private SqliteCommand _Command(string sql, params object[] parameters)
        {
            SqliteCommand command = m_connection.CreateCommand();
            command.CommandText = sql;
            command.Transaction = m_transaction;
            for (int i = 0; i < parameters.Length; i++)
                command.Parameters.AddWithValue("@p" + i, parameters[i]);
            return command;
        }

        private int _Execute(string sql, params object[] parameters)
        {
            using (SqliteCommand command = _Command(sql, parameters))
                return command.ExecuteNonQuery();
        }

        private List<T> _Select<T>(string sql, params object[] parameters) where T : new()
        {
            TableMapping map = TableMapping.For(typeof(T));
            var records = new List<T>();
            using (SqliteCommand command = _Command(sql, parameters))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                // Result columns are matched to mapped columns by name once per query, not per
                // row. A column with no mapping gives null here and is skipped below, and
                // properties with no result column keep the value new T() gave them.
                ColumnMapping[] columns = Enumerable.Range(0, reader.FieldCount)
                                                    .Select(i => map.Columns.FirstOrDefault(c => c.Name == reader.GetName(i)))
                                                    .ToArray();
                while (reader.Read())
                {
                    object record = new T();
                    for (int i = 0; i < columns.Length; i++)
                    {
                        if (columns[i] != null)
                            columns[i].SetValue(record, reader.GetValue(i));
                    }
                    records.Add((T)record);
                }
            }
            return records;
        }

        #endregion
    }
}
