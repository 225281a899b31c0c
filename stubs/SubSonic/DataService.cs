// Stand-in for SubSonic 2: providers and table schemas, written from RalvoLio's calls.
// A provider is named like its connection string in the config file and talks to MariaDB
// through MySqlConnector; every value travels as a parameter.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace SubSonic.Utilities
{
    internal static class Utility
    {
        /// <summary>Converts a database value to T; NULL gives default(T).</summary>
        internal static T ChangeType<T>(object value)
        {
            if (value == null || value is DBNull)
                return default(T);
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsInstanceOfType(value))
                return (T)value;
            return (T)Convert.ChangeType(value, type);
        }
    }
}

namespace SubSonic
{
    public static class DataService
    {
        private static readonly Dictionary<string, DataProvider> providers = new Dictionary<string, DataProvider>();

        /// <summary>
        /// This stub makes every connection string in the config file a provider, whereas SubSonic
        /// 2 builds its providers from its own SubSonicService configuration section, where each
        /// provider names a connection string.
        /// </summary>
        static DataService()
        {
            foreach (ConnectionStringSettings setting in ConfigurationManager.ConnectionStrings)
                providers[setting.Name] = new DataProvider(setting.ConnectionString);
        }

        public static Dictionary<string, DataProvider> Providers
        {
            get { return providers; }
        }

        public static DataProvider GetInstance(string providerName)
        {
            return providers[providerName];
        }
    }

    public class DataProvider
    {
        private readonly string connectionString;
        private readonly Dictionary<string, TableSchema.Table> schemas = new Dictionary<string, TableSchema.Table>(StringComparer.OrdinalIgnoreCase);

        public DataProvider(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void AddSchema(string tableName, TableSchema.Table schema)
        {
            lock (schemas)
                schemas[tableName] = schema;
        }

        internal TableSchema.Table GetSchema(string tableName)
        {
            TableSchema.Table schema;
            lock (schemas)
                schemas.TryGetValue(tableName, out schema);
            return schema;
        }

        internal DbConnection OpenConnection()
        {
            MySqlConnection connection = new MySqlConnection(connectionString);
            connection.Open();
            return connection;
        }

        internal static DbCommand CreateCommand(DbConnection connection, string sql, IList<object> values)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Count; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        /// <summary>The reader closes its connection when it is closed.</summary>
        internal IDataReader ExecuteReader(DbCommand command)
        {
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                command.Connection.Dispose();
                throw;
            }
        }

        internal IDataReader ExecuteReader(string sql, IList<object> values)
        {
            return ExecuteReader(CreateCommand(OpenConnection(), sql, values));
        }

        internal int ExecuteNonQuery(string sql, IList<object> values)
        {
            using (DbConnection connection = OpenConnection())
                return CreateCommand(connection, sql, values).ExecuteNonQuery();
        }

        internal object ExecuteScalar(string sql, IList<object> values)
        {
            using (DbConnection connection = OpenConnection())
                return CreateCommand(connection, sql, values).ExecuteScalar();
        }

        internal static string Quote(string name)
        {
            return "`" + name + "`";
        }
    }

    public enum TableType
    {
        Table
    }

    public static class TableSchema
    {
        [Serializable]
        public class Table
        {
            private readonly string name;
            private readonly DataProvider provider;

            public Table(string tableName, TableType tableType, DataProvider dataProvider)
            {
                name = tableName;
                provider = dataProvider;
            }

            public string Name
            {
                get { return name; }
            }

            internal DataProvider Provider
            {
                get { return provider; }
            }

            public TableColumnCollection Columns { get; set; }

            /// <summary>Kept for the callers; MariaDB has no schema part in a table's name.</summary>
            public string SchemaName { get; set; }

            internal TableColumn GetColumn(string columnName)
            {
                return Columns.Find(c => string.Equals(c.ColumnName, columnName, StringComparison.OrdinalIgnoreCase));
            }

            internal TableColumn PrimaryKey
            {
                get { return Columns.Find(c => c.IsPrimaryKey); }
            }
        }

        [Serializable]
        public class TableColumnCollection : List<TableColumn>
        {
        }

        [Serializable]
        public class TableColumn
        {
            private readonly Table table;

            public TableColumn(Table tableSchema)
            {
                table = tableSchema;
            }

            public Table Table
            {
                get { return table; }
            }

            public string ColumnName { get; set; }
            public DbType DataType { get; set; }
            public int MaxLength { get; set; }
            public bool AutoIncrement { get; set; }
            public bool IsNullable { get; set; }
            public bool IsPrimaryKey { get; set; }
            public bool IsForeignKey { get; set; }
            public bool IsReadOnly { get; set; }
            public string DefaultSetting { get; set; }
            public string ForeignKeyTableName { get; set; }

            public string QualifiedName
            {
                get { return DataProvider.Quote(table.Name) + "." + DataProvider.Quote(ColumnName); }
            }

            public override string ToString()
            {
                return ColumnName;
            }
        }
    }
}
