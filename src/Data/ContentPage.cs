/*
 * Maps rows of domint_ContentPages to ContentPage objects through SubSonic's ActiveRecord base.
 * The table has nine columns: key, area id, parent id, title, content template, top graphic path,
 * footer content, position and a deleted flag. The schema is built once, on the first constructor
 * call or read of Schema, kept in BaseSchema and registered with the CmsDb provider, so the
 * property getters, setters and queries share it. Eight columns have properties. IsDeleted has
 * none and is reached through IsDeletedColumn, one of five typed column accessors.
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
	/// This is an ActiveRecord class which wraps the domint_ContentPages table.
	/// </summary>
	[Serializable]
	public class ContentPage : ActiveRecord<ContentPage>, IActiveRecord
	{
		#region .ctors and Default Settings
		
		/// <summary>
		/// The schema must exist before SetDefaults runs, because the defaults (Position's ((0))
		/// and IsDeleted's ('F')) come from the column definitions. MarkNew then makes a later save
		/// insert rather than update.
		/// </summary>
		public ContentPage()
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
				// Builds the schema lazily, so static accessors such as IsDeletedColumn work
				// before any ContentPage has been constructed.
				if (BaseSchema == null)
					SetSQLProps();
				return BaseSchema;
			}
		}
		
		private static void GetTableSchema() 
		{
			// The schema is built and registered only the first time; later constructor calls
			// reuse the existing BaseSchema.
			if(!IsSchemaInitialized)
			{
				//Schema declaration
				TableSchema.Table schema = new TableSchema.Table("domint_ContentPages", TableType.Table, DataService.GetInstance("CmsDb"));
				schema.Columns = new TableSchema.TableColumnCollection();
				schema.SchemaName = @"dbo";
				//columns
				
				TableSchema.TableColumn colvarId = new TableSchema.TableColumn(schema);
				colvarId.ColumnName = "Id";
				colvarId.DataType = DbType.Int32;
				colvarId.MaxLength = 0;
				// The key is an identity column, so the database assigns it on insert.
				colvarId.AutoIncrement = true;
				colvarId.IsNullable = false;
				colvarId.IsPrimaryKey = true;
				colvarId.IsForeignKey = false;
				colvarId.IsReadOnly = false;
				colvarId.DefaultSetting = @"";
				colvarId.ForeignKeyTableName = "";
				schema.Columns.Add(colvarId);
				
				TableSchema.TableColumn colvarAreaId = new TableSchema.TableColumn(schema);
				colvarAreaId.ColumnName = "AreaId";
				colvarAreaId.DataType = DbType.Int32;
				colvarAreaId.MaxLength = 0;
				colvarAreaId.AutoIncrement = false;
				// AreaId may be NULL, which is why its property is typed int? rather than int.
				colvarAreaId.IsNullable = true;
				colvarAreaId.IsPrimaryKey = false;
				colvarAreaId.IsForeignKey = false;
				colvarAreaId.IsReadOnly = false;
				colvarAreaId.DefaultSetting = @"";
				colvarAreaId.ForeignKeyTableName = "";
				schema.Columns.Add(colvarAreaId);
				
				TableSchema.TableColumn colvarParentId = new TableSchema.TableColumn(schema);
				colvarParentId.ColumnName = "ParentId";
				colvarParentId.DataType = DbType.Int32;
				colvarParentId.MaxLength = 0;
				colvarParentId.AutoIncrement = false;
				// ParentId may also be NULL and is read as int? for the same reason.
				colvarParentId.IsNullable = true;
				colvarParentId.IsPrimaryKey = false;
				colvarParentId.IsForeignKey = false;
				colvarParentId.IsReadOnly = false;
				colvarParentId.DefaultSetting = @"";
				colvarParentId.ForeignKeyTableName = "";
				schema.Columns.Add(colvarParentId);
				
				TableSchema.TableColumn colvarTitle = new TableSchema.TableColumn(schema);
				colvarTitle.ColumnName = "Title";
				colvarTitle.DataType = DbType.String;
				// Title is required text of at most 100 characters.
				colvarTitle.MaxLength = 100;
				colvarTitle.AutoIncrement = false;
				colvarTitle.IsNullable = false;
				colvarTitle.IsPrimaryKey = false;
				colvarTitle.IsForeignKey = false;
				colvarTitle.IsReadOnly = false;
				colvarTitle.DefaultSetting = @"";
				colvarTitle.ForeignKeyTableName = "";
				schema.Columns.Add(colvarTitle);
				
				TableSchema.TableColumn colvarContentTemplate = new TableSchema.TableColumn(schema);
				colvarContentTemplate.ColumnName = "ContentTemplate";
				colvarContentTemplate.DataType = DbType.String;
				// ContentTemplate is also required and holds at most 100 characters.
				colvarContentTemplate.MaxLength = 100;
				colvarContentTemplate.AutoIncrement = false;
				colvarContentTemplate.IsNullable = false;
				colvarContentTemplate.IsPrimaryKey = false;
				colvarContentTemplate.IsForeignKey = false;
				colvarContentTemplate.IsReadOnly = false;
				colvarContentTemplate.DefaultSetting = @"";
				colvarContentTemplate.ForeignKeyTableName = "";
				schema.Columns.Add(colvarContentTemplate);
				
				TableSchema.TableColumn colvarTopGraphicPath = new TableSchema.TableColumn(schema);
				colvarTopGraphicPath.ColumnName = "TopGraphicPath";
				colvarTopGraphicPath.DataType = DbType.String;
				// TopGraphicPath is optional text of at most 255 characters.
				colvarTopGraphicPath.MaxLength = 255;
				colvarTopGraphicPath.AutoIncrement = false;
				colvarTopGraphicPath.IsNullable = true;
				colvarTopGraphicPath.IsPrimaryKey = false;
				colvarTopGraphicPath.IsForeignKey = false;
				colvarTopGraphicPath.IsReadOnly = false;
				colvarTopGraphicPath.DefaultSetting = @"";
				colvarTopGraphicPath.ForeignKeyTableName = "";
				schema.Columns.Add(colvarTopGraphicPath);
				
				TableSchema.TableColumn colvarFooterContent = new TableSchema.TableColumn(schema);
				colvarFooterContent.ColumnName = "FooterContent";
				// FooterContent is non-Unicode text whose MaxLength, 2147483647, equals
				// int.MaxValue. It may be NULL.
				colvarFooterContent.DataType = DbType.AnsiString;
				colvarFooterContent.MaxLength = 2147483647;
				colvarFooterContent.AutoIncrement = false;
				colvarFooterContent.IsNullable = true;
				colvarFooterContent.IsPrimaryKey = false;
				colvarFooterContent.IsForeignKey = false;
				colvarFooterContent.IsReadOnly = false;
				colvarFooterContent.DefaultSetting = @"";
				colvarFooterContent.ForeignKeyTableName = "";
				schema.Columns.Add(colvarFooterContent);
				
				TableSchema.TableColumn colvarPosition = new TableSchema.TableColumn(schema);
				colvarPosition.ColumnName = "Position";
				colvarPosition.DataType = DbType.Int32;
				colvarPosition.MaxLength = 0;
				colvarPosition.AutoIncrement = false;
				colvarPosition.IsNullable = false;
				colvarPosition.IsPrimaryKey = false;
				colvarPosition.IsForeignKey = false;
				colvarPosition.IsReadOnly = false;
				// The default expression ((0)) gives a Position of 0 when none is supplied.
				colvarPosition.DefaultSetting = @"((0))";
				colvarPosition.ForeignKeyTableName = "";
				schema.Columns.Add(colvarPosition);
				
				TableSchema.TableColumn colvarIsDeleted = new TableSchema.TableColumn(schema);
				colvarIsDeleted.ColumnName = "IsDeleted";
				// IsDeleted is a required boolean with the default setting ('F'). There is no
				// property or Columns entry for it, so code reaches it through IsDeletedColumn or
				// the literal name IsDeleted.
				colvarIsDeleted.DataType = DbType.Boolean;
				colvarIsDeleted.MaxLength = 0;
				colvarIsDeleted.AutoIncrement = false;
				colvarIsDeleted.IsNullable = false;
				colvarIsDeleted.IsPrimaryKey = false;
				colvarIsDeleted.IsForeignKey = false;
				colvarIsDeleted.IsReadOnly = false;
				colvarIsDeleted.DefaultSetting = @"('F')";
				colvarIsDeleted.ForeignKeyTableName = "";
				schema.Columns.Add(colvarIsDeleted);
				
				
				// BaseSchema is set before registration, so the record and the CmsDb provider
				// share one Table object.
				BaseSchema = schema;
				//add this schema to the provider
				//so we can query it later
				DataService.Providers["CmsDb"].AddSchema("domint_ContentPages",schema);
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
		  
		[XmlAttribute("AreaId")]
		[Bindable(true)]
		public int? AreaId 
		{
			// The value is read as int? so that a NULL AreaId can come back as null instead of a
			// number.
			get { return GetColumnValue<int?>(Columns.AreaId); }
			set { SetColumnValue(Columns.AreaId, value); }
		}
		  
		[XmlAttribute("ParentId")]
		[Bindable(true)]
		public int? ParentId 
		{
			// Like AreaId, this is nullable, so code that needs a number must check HasValue
			// first.
			get { return GetColumnValue<int?>(Columns.ParentId); }
			set { SetColumnValue(Columns.ParentId, value); }
		}
		  
		[XmlAttribute("Title")]
		[Bindable(true)]
		public string Title 
		{
			get { return GetColumnValue<string>(Columns.Title); }
			set { SetColumnValue(Columns.Title, value); }
		}
		  
		[XmlAttribute("ContentTemplate")]
		[Bindable(true)]
		public string ContentTemplate 
		{
			get { return GetColumnValue<string>(Columns.ContentTemplate); }
			set { SetColumnValue(Columns.ContentTemplate, value); }
		}
		  
		[XmlAttribute("TopGraphicPath")]
		[Bindable(true)]
		public string TopGraphicPath 
		{
			get { return GetColumnValue<string>(Columns.TopGraphicPath); }
			set { SetColumnValue(Columns.TopGraphicPath, value); }
		}
		  
		[XmlAttribute("FooterContent")]
		[Bindable(true)]
		public string FooterContent 
		{
			get { return GetColumnValue<string>(Columns.FooterContent); }
			set { SetColumnValue(Columns.FooterContent, value); }
		}
		  
		[XmlAttribute("Position")]
		[Bindable(true)]
		public int Position 
		{
			// Position is non-nullable, so it reads as int; a new record gets 0 from the column
			// default.
			get { return GetColumnValue<int>(Columns.Position); }
			set { SetColumnValue(Columns.Position, value); }
		}
		
		#endregion
        
        #region Typed Columns
        
        public static TableSchema.TableColumn IdColumn
        {
            // The typed columns index Schema.Columns by the order of the Add calls. For example,
            // Position is the eighth column added, so it sits at index 7, and IsDeleted is the
            // ninth, at index 8. Inserting or reordering an Add call shifts these indexes.
            get { return Schema.Columns[0]; }
        }
        
        public static TableSchema.TableColumn AreaIdColumn
        {
            get { return Schema.Columns[1]; }
        }
        
        public static TableSchema.TableColumn ParentIdColumn
        {
            get { return Schema.Columns[2]; }
        }
        
        public static TableSchema.TableColumn PositionColumn
        {
            get { return Schema.Columns[7]; }
        }
        
        public static TableSchema.TableColumn IsDeletedColumn
        {
            get { return Schema.Columns[8]; }
        }
        
        #endregion
        
        #region Columns Struct
        /// <summary>
        /// These strings are the keys used by the property getters and setters and must match the
        /// ColumnName values set in GetTableSchema; IsDeleted is not listed.
        /// </summary>
        public struct Columns
		{
			 public static string Id = @"Id";
			 public static string AreaId = @"AreaId";
			 public static string ParentId = @"ParentId";
			 public static string Title = @"Title";
			 public static string ContentTemplate = @"ContentTemplate";
			 public static string TopGraphicPath = @"TopGraphicPath";
			 public static string FooterContent = @"FooterContent";
			 public static string Position = @"Position";
		}
        #endregion
	}
}
