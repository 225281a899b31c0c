// Stand-in for SubSonic 2: the fluent query builder and stored procedures, written from
// RalvoLio's calls. It writes MariaDB SQL; a bare column name is taken from the first table
// of the query that has it, and every value is sent as a parameter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using MySqlConnector;
using SubSonic.Utilities;

namespace SubSonic
{
    public class SqlQuery
    {
        private readonly DataProvider provider;
        private readonly List<object> columns = new List<object>();
        private readonly List<string> tables = new List<string>();
        private readonly List<string> joins = new List<string>();
        private readonly List<Func<List<object>, string>> conditions = new List<Func<List<object>, string>>();
        private readonly List<string> orderBy = new List<string>();

        public SqlQuery(DataProvider dataProvider)
        {
            provider = dataProvider;
        }

        internal List<object> Columns
        {
            get { return columns; }
        }

        internal List<string> Tables
        {
            get { return tables; }
        }

        public SqlQuery From(string tableName)
        {
            tables.Insert(0, tableName);
            return this;
        }

        public SqlQuery From(TableSchema.Table table)
        {
            return From(table.Name);
        }

        /// <summary>Joins the table of fromColumn on fromColumn = toColumn.</summary>
        public SqlQuery InnerJoin(TableSchema.TableColumn fromColumn, TableSchema.TableColumn toColumn)
        {
            tables.Add(fromColumn.Table.Name);
            joins.Add(" INNER JOIN " + DataProvider.Quote(fromColumn.Table.Name) + " ON " + fromColumn.QualifiedName + " = " + toColumn.QualifiedName);
            return this;
        }

        public Constraint Where(string columnName)
        {
            return new Constraint(this, columnName);
        }

        public Constraint Where(TableSchema.TableColumn column)
        {
            return Where(column.QualifiedName);
        }

        public Constraint And(string columnName)
        {
            return Where(columnName);
        }

        public Constraint And(TableSchema.TableColumn column)
        {
            return Where(column);
        }

        public SqlQuery OrderAsc(params string[] columnNames)
        {
            orderBy.AddRange(columnNames);
            return this;
        }

        internal SqlQuery AddCondition(Func<List<object>, string> condition)
        {
            conditions.Add(condition);
            return this;
        }

        /// <summary>
        /// Qualifies a bare column name by the first table of the query that has it; quoted,
        /// qualified, aliased and computed names pass as they are.
        /// </summary>
        internal string Qualify(string name)
        {
            if (name.IndexOfAny(new[] { '`', '.', '(', '*', ' ' }) >= 0)
                return name;
            foreach (string tableName in tables)
            {
                TableSchema.Table schema = provider.GetSchema(tableName);
                if (schema != null && schema.GetColumn(name) != null)
                    return DataProvider.Quote(tableName) + "." + DataProvider.Quote(name);
            }
            return DataProvider.Quote(name);
        }

        protected string WhereClause(List<object> parameters)
        {
            if (conditions.Count == 0)
                return "";
            return " WHERE " + string.Join(" AND ", conditions.Select(c => c(parameters)));
        }

        /// <summary>Writes the statement, adding its values to parameters.</summary>
        protected virtual string BuildSql(List<object> parameters)
        {
            string select = columns.Count == 0
                ? DataProvider.Quote(tables[0]) + ".*"
                : string.Join(", ", columns.Select(c => c is Aggregate ? ((Aggregate)c).ToSql(this) : Qualify((string)c)));
            string sql = "SELECT " + select + " FROM " + DataProvider.Quote(tables[0]) + string.Concat(joins) + WhereClause(parameters);
            if (orderBy.Count > 0)
                sql += " ORDER BY " + string.Join(", ", orderBy.Select(o => Qualify(o) + " ASC"));
            return sql;
        }

        public int Execute()
        {
            List<object> parameters = new List<object>();
            return provider.ExecuteNonQuery(BuildSql(parameters), parameters);
        }

        public IDataReader ExecuteReader()
        {
            List<object> parameters = new List<object>();
            return provider.ExecuteReader(BuildSql(parameters), parameters);
        }

        public T ExecuteScalar<T>()
        {
            List<object> parameters = new List<object>();
            return Utility.ChangeType<T>(provider.ExecuteScalar(BuildSql(parameters), parameters));
        }

        /// <summary>The first row as a record, or null when there is none.</summary>
        public T ExecuteSingle<T>() where T : RecordBase, new()
        {
            using (IDataReader reader = ExecuteReader())
            {
                if (!reader.Read())
                    return null;
                T item = new T();
                item.Load(reader);
                return item;
            }
        }

        public TList ExecuteAsCollection<TList>() where TList : new()
        {
            TList list = new TList();
            typeof(TList).GetMethod("LoadAndCloseReader").Invoke(list, new object[] { ExecuteReader() });
            return list;
        }

        /// <summary>Runs every query on one connection: all of them or, on an error, none.</summary>
        public static void ExecuteTransaction(IEnumerable<SqlQuery> queries)
        {
            List<SqlQuery> list = queries.ToList();
            if (list.Count == 0)
                return;
            using (DbConnection connection = list[0].provider.OpenConnection())
            using (DbTransaction transaction = connection.BeginTransaction())
            {
                foreach (SqlQuery query in list)
                {
                    List<object> parameters = new List<object>();
                    DbCommand command = DataProvider.CreateCommand(connection, query.BuildSql(parameters), parameters);
                    command.Transaction = transaction;
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }
    }

    public class Constraint
    {
        private readonly SqlQuery query;
        private readonly string columnName;

        internal Constraint(SqlQuery sqlQuery, string column)
        {
            query = sqlQuery;
            columnName = column;
        }

        private SqlQuery Compare(string op, object value)
        {
            return query.AddCondition(p =>
            {
                p.Add(value);
                return query.Qualify(columnName) + " " + op + " @p" + (p.Count - 1);
            });
        }

        public SqlQuery IsEqualTo(object value)
        {
            return Compare("=", value);
        }

        public SqlQuery IsNotEqualTo(object value)
        {
            return Compare("<>", value);
        }

        public SqlQuery IsNull()
        {
            return query.AddCondition(p => query.Qualify(columnName) + " IS NULL");
        }

        public SqlQuery NotIn(IEnumerable values)
        {
            return query.AddCondition(p =>
            {
                List<string> markers = new List<string>();
                foreach (object value in values)
                {
                    markers.Add("@p" + p.Count);
                    p.Add(value);
                }
                return query.Qualify(columnName) + " NOT IN (" + string.Join(", ", markers) + ")";
            });
        }
    }

    public class Select : SqlQuery
    {
        public Select(DataProvider dataProvider, params object[] columnsOrAggregates) : base(dataProvider)
        {
            Columns.AddRange(columnsOrAggregates);
        }
    }

    public class Aggregate
    {
        private readonly string function;
        private readonly string columnName;

        private Aggregate(string aggregateFunction, string column)
        {
            function = aggregateFunction;
            columnName = column;
        }

        public static Aggregate Max(string columnName)
        {
            return new Aggregate("MAX", columnName);
        }

        internal string ToSql(SqlQuery query)
        {
            return function + "(" + query.Qualify(columnName) + ")";
        }
    }

    public class Update : SqlQuery
    {
        private readonly List<KeyValuePair<string, object>> settings = new List<KeyValuePair<string, object>>();

        public Update(TableSchema.Table table) : base(table.Provider)
        {
            From(table);
        }

        public Setting Set(TableSchema.TableColumn column)
        {
            return new Setting(this, column.ColumnName);
        }

        internal Update AddSetting(string columnName, object value)
        {
            settings.Add(new KeyValuePair<string, object>(columnName, value));
            return this;
        }

        protected override string BuildSql(List<object> parameters)
        {
            List<string> sets = new List<string>();
            foreach (KeyValuePair<string, object> setting in settings)
            {
                sets.Add(DataProvider.Quote(setting.Key) + " = @p" + parameters.Count);
                parameters.Add(setting.Value);
            }
            return "UPDATE " + DataProvider.Quote(Tables[0]) + " SET " + string.Join(", ", sets) + WhereClause(parameters);
        }
    }

    public class Setting
    {
        private readonly Update update;
        private readonly string columnName;

        internal Setting(Update query, string column)
        {
            update = query;
            columnName = column;
        }

        public Update EqualTo(object value)
        {
            return update.AddSetting(columnName, value);
        }
    }

    public class Insert : SqlQuery
    {
        private string[] names;
        private object[] values;

        public Insert(DataProvider dataProvider) : base(dataProvider)
        {
        }

        public Insert Into(TableSchema.Table table, params string[] columnNames)
        {
            From(table);
            names = columnNames;
            return this;
        }

        public Insert Values(params object[] columnValues)
        {
            values = columnValues;
            return this;
        }

        protected override string BuildSql(List<object> parameters)
        {
            List<string> markers = new List<string>();
            foreach (object value in values)
            {
                markers.Add("@p" + parameters.Count);
                parameters.Add(value);
            }
            return "INSERT INTO " + DataProvider.Quote(Tables[0]) + " (" + string.Join(", ", names.Select(DataProvider.Quote))
                + ") VALUES (" + string.Join(", ", markers) + ")";
        }
    }

    public class Delete : SqlQuery
    {
        public Delete(DataProvider dataProvider) : base(dataProvider)
        {
        }

        protected override string BuildSql(List<object> parameters)
        {
            return "DELETE FROM " + DataProvider.Quote(Tables[0]) + WhereClause(parameters);
        }
    }

    public class StoredProcedure
    {
        private readonly DataProvider provider;
        private readonly QueryCommand command;

        public StoredProcedure(string spName, DataProvider dataProvider, string schemaName)
        {
            provider = dataProvider;
            command = new QueryCommand(spName);
        }

        public QueryCommand Command
        {
            get { return command; }
        }

        public int Execute()
        {
            using (DbConnection connection = provider.OpenConnection())
                return command.CreateCommand(connection).ExecuteNonQuery();
        }

        public IDataReader GetReader()
        {
            return provider.ExecuteReader(command.CreateCommand(provider.OpenConnection()));
        }
    }

    public class QueryCommand
    {
        private readonly string procedureName;
        private readonly List<MySqlParameter> parameters = new List<MySqlParameter>();

        internal QueryCommand(string name)
        {
            procedureName = name;
        }

        public void AddParameter(string parameterName, object parameterValue, DbType dataType, int precision = 0, int scale = 0)
        {
            parameters.Add(new MySqlParameter(parameterName, parameterValue ?? DBNull.Value) { DbType = dataType });
        }

        internal DbCommand CreateCommand(DbConnection connection)
        {
            DbCommand dbCommand = connection.CreateCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = procedureName;
            foreach (MySqlParameter parameter in parameters)
                dbCommand.Parameters.Add(parameter.Clone());
            return dbCommand;
        }
    }
}
