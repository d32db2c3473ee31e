/*
 * Describes how a record class maps to a table, read once per type by reflection and cached.
 * TableMapping.For builds the mapping on the first request for a type and returns the cached one
 * afterwards. Each ColumnMapping converts between a property value and the value stored in its
 * column: ToDb on the way in, _FromDb on the way out.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace SQLite
{
    /// <summary>How a record class is stored: its table and its columns, read from the SQLite attributes</summary>
    internal class TableMapping
    {
        #region Fields

        /// <summary>
        /// One mapping per type, shared by all threads; under contention GetOrAdd may build a
        /// mapping twice, but only one is kept.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, TableMapping> ms_mappings = new ConcurrentDictionary<Type, TableMapping>();

        #endregion

        #region Constructors

        private TableMapping(Type type)
        {
            var table = type.GetCustomAttribute<TableAttribute>();
            // Without a [Table] attribute the class name is the table name.
            TableName = table != null ? table.Name : type.Name;
            // Columns are the public instance properties that can be both read and written, are
            // not indexers and carry no [Ignore]; a get-only property is skipped.
            Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                          .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<IgnoreAttribute>() == null)
                          .Select(p => new ColumnMapping(p))
                          .ToArray();
            // Only the first [PrimaryKey] column counts; PrimaryKey stays null when none is
            // marked.
            PrimaryKey = Columns.FirstOrDefault(c => c.IsPrimaryKey);
        }

        #endregion

        public static TableMapping For(Type type)
        {
            return ms_mappings.GetOrAdd(type, t => new TableMapping(t));
        }

        public string TableName { get; }

        public ColumnMapping[] Columns { get; }

        public ColumnMapping PrimaryKey { get; }

        public ColumnMapping RequirePrimaryKey()
        {
            if (PrimaryKey == null)
                throw new NotSupportedException("Table \"" + TableName + "\" has no primary key");
            return PrimaryKey;
        }
    }

    /// <summary>How a property is stored in its column</summary>
    internal class ColumnMapping
    {
        private readonly PropertyInfo m_property;
        private readonly Type m_type;

        public ColumnMapping(PropertyInfo property)
        {
            m_property = property;
            // Nullable wrappers are removed, so int? maps like int and differs only in accepting
            // nulls.
            m_type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            Name = property.Name;
            IsPrimaryKey = property.GetCustomAttribute<PrimaryKeyAttribute>() != null;
            IsAutoIncrement = property.GetCustomAttribute<AutoIncrementAttribute>() != null;
            IsNotNull = property.GetCustomAttribute<NotNullAttribute>() != null;
            Index = property.GetCustomAttribute<IndexedAttribute>();
            // Text storage is taken from the attribute on the enum type itself, not on the
            // property.
            StoreAsText = m_type.IsEnum && m_type.GetCustomAttribute<StoreAsTextAttribute>() != null;
        }

        public string Name { get; }

        public bool IsPrimaryKey { get; }

        public bool IsAutoIncrement { get; }

        public bool IsNotNull { get; }

        public IndexedAttribute Index { get; }

        public bool StoreAsText { get; }

        /// <summary>The column definition of CREATE TABLE</summary>
        public string Declaration()
        {
            // For example, an int Id marked [PrimaryKey] and [AutoIncrement] gives "Id" INTEGER
            // PRIMARY KEY AUTOINCREMENT. Index is not part of the declaration.
            string decl = "\"" + Name + "\" " + _SqlType();
            if (IsPrimaryKey)
                decl += " PRIMARY KEY";
            if (IsAutoIncrement)
                decl += " AUTOINCREMENT";
            if (IsNotNull)
                decl += " NOT NULL";
            return decl;
        }

        private string _SqlType()
        {
            // Decimals are stored as text so they keep their exact digits; DateTime, bool and
            // numeric enums all fall through to INTEGER.
            if (m_type == typeof(string) || m_type == typeof(decimal) || StoreAsText)
                return "TEXT";
            if (m_type == typeof(double) || m_type == typeof(float))
                return "REAL";
            if (m_type == typeof(byte[]))
                return "BLOB";
            return "INTEGER";
        }

        public object GetValue(object record)
        {
            return ToDb(m_property.GetValue(record));
        }

        public void SetValue(object record, object dbValue)
        {
            m_property.SetValue(record, _FromDb(dbValue));
        }

        /// <summary>The value as it is written to the database</summary>
        public object ToDb(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (m_type.IsEnum)
                return StoreAsText ? (object)UtilsLite.EnumUtils.DeclaredName((Enum)value) : Convert.ToInt64(value, CultureInfo.InvariantCulture);
            // A DateTime is stored as its Ticks, so its Kind is not kept; _FromDb rebuilds it from
            // the ticks alone.
            if (value is DateTime dateTime)
                return dateTime.Ticks;
            // For example, 1.5m is stored as "1.5" whatever the current culture.
            if (value is decimal number)
                return number.ToString(CultureInfo.InvariantCulture);
            return value;
        }

        private object _FromDb(object dbValue)
        {
            // A NULL read into a non-nullable value type gives its default, such as 0 or false;
            // any other type gets null.
            if (dbValue == null || dbValue is DBNull)
                return m_property.PropertyType.IsValueType && Nullable.GetUnderlyingType(m_property.PropertyType) == null
                    ? Activator.CreateInstance(m_property.PropertyType)
                    : null;
            // A string is parsed as an enum name, while a number is converted as the underlying
            // value.
            if (m_type.IsEnum)
                return dbValue is string name ? Enum.Parse(m_type, name) : Enum.ToObject(m_type, dbValue);
            if (m_type == typeof(DateTime))
                return new DateTime(Convert.ToInt64(dbValue, CultureInfo.InvariantCulture));
            if (m_type == typeof(bool))
                return Convert.ToInt64(dbValue, CultureInfo.InvariantCulture) != 0;
            // Whatever is left is converted to the property type, so an Int64 read from the
            // database fits an int property.
            return Convert.ChangeType(dbValue, m_type, CultureInfo.InvariantCulture);
        }
    }
}
