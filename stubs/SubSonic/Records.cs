// Stand-in for SubSonic 2: records and record lists, written from RalvoLio's calls.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using SubSonic.Utilities;

namespace SubSonic
{
    public interface IActiveRecord
    {
    }

    [Serializable]
    public abstract class RecordBase
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private bool isNew = true;

        public abstract TableSchema.Table GetSchema();

        public bool IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }

        public bool IsLoaded { get; set; }

        public bool IsDirty { get; private set; }

        public void MarkNew()
        {
            isNew = true;
        }

        public void MarkOld()
        {
            isNew = false;
        }

        /// <summary>Gives each column that has a default setting, such as ('F'), that value.</summary>
        protected void SetDefaults()
        {
            foreach (TableSchema.TableColumn column in GetSchema().Columns)
            {
                string setting = (column.DefaultSetting ?? "").Trim('(', ')', '\'');
                if (setting.Length == 0)
                    continue;
                if (column.DataType == DbType.Boolean)
                    values[column.ColumnName] = setting == "T" || setting == "1" || setting.ToLower() == "true";
                else
                    values[column.ColumnName] = Convert.ChangeType(setting, column.DataType == DbType.Int32 ? typeof(int) : typeof(string), CultureInfo.InvariantCulture);
            }
        }

        protected void ForceDefaults()
        {
            SetDefaults();
        }

        public T GetColumnValue<T>(string columnName)
        {
            object value;
            values.TryGetValue(columnName, out value);
            return Utility.ChangeType<T>(value);
        }

        public void SetColumnValue(string columnName, object value)
        {
            values[columnName] = value;
            IsDirty = true;
        }

        protected virtual void SetPrimaryKey(object oValue)
        {
            SetColumnValue(GetSchema().PrimaryKey.ColumnName, oValue);
        }

        /// <summary>Takes every column of the reader's current row whose name the record has.</summary>
        internal void Load(IDataRecord row)
        {
            TableSchema.Table schema = GetSchema();
            for (int i = 0; i < row.FieldCount; i++)
            {
                TableSchema.TableColumn column = schema.GetColumn(row.GetName(i));
                if (column != null)
                    values[column.ColumnName] = row.IsDBNull(i) ? null : row.GetValue(i);
            }
            IsLoaded = true;
            IsDirty = false;
            MarkOld();
        }

        protected void LoadByKey(object keyID)
        {
            LoadByParam(GetSchema().PrimaryKey.ColumnName, keyID);
        }

        protected void LoadByParam(string columnName, object paramValue)
        {
            TableSchema.Table schema = GetSchema();
            string sql = "SELECT * FROM " + DataProvider.Quote(schema.Name) + " WHERE " + DataProvider.Quote(columnName) + " = @p0";
            using (IDataReader reader = schema.Provider.ExecuteReader(sql, new object[] { paramValue }))
            {
                if (reader.Read())
                    Load(reader);
            }
        }

        public void Save()
        {
            Save(null);
        }

        /// <summary>Inserts a new record (taking the generated key) or updates the row of its key.</summary>
        public void Save(string userName)
        {
            // This stub ignores userName, whereas SubSonic 2's Save(userName) writes it to audit
            // columns such as CreatedBy and ModifiedBy where the table has them.
            TableSchema.Table schema = GetSchema();
            TableSchema.TableColumn key = schema.PrimaryKey;
            List<object> parameters = new List<object>();
            StringBuilder sql = new StringBuilder();
            if (isNew)
            {
                List<string> names = new List<string>();
                List<string> markers = new List<string>();
                foreach (TableSchema.TableColumn column in schema.Columns)
                {
                    object value;
                    if (column.AutoIncrement || !values.TryGetValue(column.ColumnName, out value) || value == null)
                        continue;
                    names.Add(DataProvider.Quote(column.ColumnName));
                    markers.Add("@p" + parameters.Count);
                    parameters.Add(value);
                }
                sql.Append("INSERT INTO ").Append(DataProvider.Quote(schema.Name))
                    .Append(" (").Append(string.Join(", ", names)).Append(") VALUES (")
                    .Append(string.Join(", ", markers)).Append("); SELECT LAST_INSERT_ID();");
                object newId = schema.Provider.ExecuteScalar(sql.ToString(), parameters);
                if (key.AutoIncrement)
                    SetPrimaryKey(Convert.ToInt32(newId));
            }
            else
            {
                List<string> settings = new List<string>();
                foreach (TableSchema.TableColumn column in schema.Columns)
                {
                    object value;
                    if (column.IsPrimaryKey || !values.TryGetValue(column.ColumnName, out value))
                        continue;
                    settings.Add(DataProvider.Quote(column.ColumnName) + " = @p" + parameters.Count);
                    parameters.Add(value);
                }
                sql.Append("UPDATE ").Append(DataProvider.Quote(schema.Name)).Append(" SET ")
                    .Append(string.Join(", ", settings)).Append(" WHERE ")
                    .Append(DataProvider.Quote(key.ColumnName)).Append(" = @p").Append(parameters.Count);
                parameters.Add(values[key.ColumnName]);
                schema.Provider.ExecuteNonQuery(sql.ToString(), parameters);
            }
            MarkOld();
            IsLoaded = true;
            IsDirty = false;
        }
    }

    [Serializable]
    public abstract class ReadOnlyRecord<T> : RecordBase where T : ReadOnlyRecord<T>, new()
    {
        protected static TableSchema.Table BaseSchema;

        protected static bool IsSchemaInitialized
        {
            get { return BaseSchema != null; }
        }

        public override TableSchema.Table GetSchema()
        {
            return BaseSchema;
        }

        /// <summary>The record of that key, or null when there is no such row.</summary>
        public static T FetchByID(object keyValue)
        {
            T item = new T();
            item.LoadByKey(keyValue);
            return item.IsLoaded ? item : null;
        }
    }

    [Serializable]
    public abstract class ActiveRecord<T> : ReadOnlyRecord<T> where T : ActiveRecord<T>, new()
    {
        /// <summary>Flags the row deleted where the table has IsDeleted; removes it elsewhere.</summary>
        public static int Delete(object keyID)
        {
            TableSchema.Table schema = new T().GetSchema();
            if (schema.GetColumn("IsDeleted") == null)
                return Destroy(keyID);
            return schema.Provider.ExecuteNonQuery("UPDATE " + DataProvider.Quote(schema.Name) + " SET `IsDeleted` = 1 WHERE "
                + DataProvider.Quote(schema.PrimaryKey.ColumnName) + " = @p0", new object[] { keyID });
        }

        public static int Destroy(object keyID)
        {
            TableSchema.Table schema = new T().GetSchema();
            return schema.Provider.ExecuteNonQuery("DELETE FROM " + DataProvider.Quote(schema.Name) + " WHERE "
                + DataProvider.Quote(schema.PrimaryKey.ColumnName) + " = @p0", new object[] { keyID });
        }
    }

    public enum Comparison
    {
        Equals
    }

    [Serializable]
    public class Where
    {
        public string ColumnName { get; set; }
        public Comparison Comparison { get; set; }
        public object ParameterValue { get; set; }
    }

    [Serializable]
    public class ActiveList<T, TList> : List<T> where T : ReadOnlyRecord<T>, new() where TList : ActiveList<T, TList>, new()
    {
        protected List<Where> wheres = new List<Where>();

        public TList Where(string columnName, object paramValue)
        {
            wheres.Add(new SubSonic.Where { ColumnName = columnName, Comparison = Comparison.Equals, ParameterValue = paramValue });
            return (TList)this;
        }

        /// <summary>Loads the rows that match every Where added so far.</summary>
        public TList Load()
        {
            TableSchema.Table schema = new T().GetSchema();
            List<object> parameters = new List<object>();
            List<string> conditions = new List<string>();
            foreach (Where where in wheres)
            {
                conditions.Add(DataProvider.Quote(where.ColumnName) + " = @p" + parameters.Count);
                parameters.Add(where.ParameterValue);
            }
            string sql = "SELECT * FROM " + DataProvider.Quote(schema.Name);
            if (conditions.Count > 0)
                sql += " WHERE " + string.Join(" AND ", conditions);
            LoadAndCloseReader(schema.Provider.ExecuteReader(sql, parameters));
            return (TList)this;
        }

        public void LoadAndCloseReader(IDataReader dataReader)
        {
            using (dataReader)
            {
                while (dataReader.Read())
                {
                    T item = new T();
                    item.Load(dataReader);
                    Add(item);
                }
            }
        }
    }

    public class Query
    {
        private readonly TableSchema.Table table;

        public Query(TableSchema.Table tableSchema)
        {
            table = tableSchema;
        }

        public IDataReader ExecuteReader()
        {
            return table.Provider.ExecuteReader("SELECT * FROM " + DataProvider.Quote(table.Name), new object[0]);
        }
    }
}
