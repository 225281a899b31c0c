/*
 * Maps rows of the domint_Areas table (Id, Title, Position) to Area objects through SubSonic's
 * ActiveRecord base. The first constructor call or read of Schema builds the column list once,
 * keeps it in BaseSchema and registers it with the CmsDb provider. After that, the inherited
 * column getters and setters, the typed column accessors and the provider's queries all work from
 * that one schema. Id and Title have properties, while Position is reached only through
 * PositionColumn or its name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using SubSonic;
using SubSonic.Utilities;

namespace RalvoLio.Data
{
	/// <summary>
	/// This is an ActiveRecord class which wraps the domint_Areas table.
	/// </summary>
	[Serializable]
	public class Area : ActiveRecord<Area>, IActiveRecord
	{
		#region .ctors and Default Settings
		
		/// <summary>
		/// The schema is built first so that SetDefaults has the column definitions and their
		/// default settings to work from. MarkNew then flags the record as not yet stored, so a
		/// later save inserts a row instead of updating one.
		/// </summary>
		public Area()
		{
		  SetSQLProps();
		  InitSetDefaults();
		  MarkNew();
		}
		
		private void InitSetDefaults() { SetDefaults(); }
		
		protected static void SetSQLProps() { GetTableSchema(); }
		
		#endregion
		#region Schema Accessor
		public static TableSchema.Table Schema
		{
			get
			{
				// Builds the schema on first access even when no Area has been constructed, so
				// static callers such as IdColumn work before any instance exists.
				if (BaseSchema == null)
					SetSQLProps();
				return BaseSchema;
			}
		}
		
		private static void GetTableSchema() 
		{
			// The guard means the schema is built and registered only once; later calls keep the
			// BaseSchema that already exists.
			if(!IsSchemaInitialized)
			{
				//Schema declaration
				TableSchema.Table schema = new TableSchema.Table("domint_Areas", TableType.Table, DataService.GetInstance("CmsDb"));
				schema.Columns = new TableSchema.TableColumnCollection();
				schema.SchemaName = @"dbo";
				//columns
				
				TableSchema.TableColumn colvarId = new TableSchema.TableColumn(schema);
				colvarId.ColumnName = "Id";
				colvarId.DataType = DbType.Int32;
				colvarId.MaxLength = 0;
				// The key is an identity column, so the database supplies its value on insert.
				colvarId.AutoIncrement = true;
				colvarId.IsNullable = false;
				colvarId.IsPrimaryKey = true;
				colvarId.IsForeignKey = false;
				colvarId.IsReadOnly = false;
				colvarId.DefaultSetting = @"";
				colvarId.ForeignKeyTableName = "";
				schema.Columns.Add(colvarId);
				
				TableSchema.TableColumn colvarTitle = new TableSchema.TableColumn(schema);
				colvarTitle.ColumnName = "Title";
				colvarTitle.DataType = DbType.String;
				colvarTitle.MaxLength = 100;
				colvarTitle.AutoIncrement = false;
				colvarTitle.IsNullable = false;
				colvarTitle.IsPrimaryKey = false;
				colvarTitle.IsForeignKey = false;
				colvarTitle.IsReadOnly = false;
				colvarTitle.DefaultSetting = @"";
				colvarTitle.ForeignKeyTableName = "";
				schema.Columns.Add(colvarTitle);
				
				TableSchema.TableColumn colvarPosition = new TableSchema.TableColumn(schema);
				colvarPosition.ColumnName = "Position";
				colvarPosition.DataType = DbType.Int32;
				colvarPosition.MaxLength = 0;
				colvarPosition.AutoIncrement = false;
				colvarPosition.IsNullable = false;
				colvarPosition.IsPrimaryKey = false;
				colvarPosition.IsForeignKey = false;
				colvarPosition.IsReadOnly = false;
				// The database default expression ((0)) gives a Position of 0 when none is
				// supplied.
				colvarPosition.DefaultSetting = @"((0))";
				colvarPosition.ForeignKeyTableName = "";
				schema.Columns.Add(colvarPosition);
				
				
				// BaseSchema is what the Schema property returns, and it is set before the schema
				// is registered, so the record and the provider refer to the same Table object.
				BaseSchema = schema;
				//add this schema to the provider
				//so we can query it later
				DataService.Providers["CmsDb"].AddSchema("domint_Areas",schema);
			}
		}
		#endregion
		#region Props
		  
		[XmlAttribute("Id")]
		[Bindable(true)]
		public int Id 
		{
			get { return GetColumnValue<int>(Columns.Id); }
			set { SetColumnValue(Columns.Id, value); }
		}
		  
		[XmlAttribute("Title")]
		[Bindable(true)]
		public string Title 
		{
			get { return GetColumnValue<string>(Columns.Title); }
			set { SetColumnValue(Columns.Title, value); }
		}
		
		#endregion
        
        #region Typed Columns
        
        public static TableSchema.TableColumn IdColumn
        {
            // The typed columns index Schema.Columns by the order of the Add calls above (Id 0,
            // Title 1, Position 2), so reordering those calls changes what each accessor returns.
            get { return Schema.Columns[0]; }
        }
        
        public static TableSchema.TableColumn TitleColumn
        {
            get { return Schema.Columns[1]; }
        }
        
        public static TableSchema.TableColumn PositionColumn
        {
            get { return Schema.Columns[2]; }
        }
        
        #endregion
        
        #region Columns Struct
        /// <summary>
        /// These names are passed to GetColumnValue and SetColumnValue and must match the
        /// ColumnName strings set in GetTableSchema; Position has no entry here.
        /// </summary>
        public struct Columns
		{
			 public static string Id = @"Id";
			 public static string Title = @"Title";
		}
        #endregion
	}
}
