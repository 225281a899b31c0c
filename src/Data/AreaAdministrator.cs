/*
 * ActiveRecord wrapper over the domint_AreaAdministrators table, where each row links an area id
 * to a user id. The table schema is built once, on demand, in GetTableSchema; it is stored in
 * BaseSchema and registered with the CmsDb provider. Every constructor and the Schema property go
 * through SetSQLProps, so the schema exists before any column is read or written. Instances load
 * by key or by a column value, and the static Insert and Update save under the current user's
 * name. The Columns names and the indexes used by the typed column properties both follow the
 * order in which the schema adds its columns.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Web;
using System.ComponentModel;
using SubSonic;
using SubSonic.Utilities;
namespace RalvoLio.Data 
{
	/// <summary>
	/// This is an ActiveRecord class which wraps the domint_AreaAdministrators table.
	/// </summary>
	[Serializable]
	public class AreaAdministrator : ActiveRecord<AreaAdministrator>, IActiveRecord
	{
		#region .ctors and Default Settings
		
		/// <summary>
		/// A fresh record gets the code-side defaults and is marked new, so Save inserts it.
		/// </summary>
		public AreaAdministrator()
		{
		  SetSQLProps();
		  InitSetDefaults();
		  MarkNew();
		}
		
		private void InitSetDefaults() { SetDefaults(); }
		
		/// <summary>
		/// Skips SetDefaults. With true it calls ForceDefaults instead; with false no defaults are
		/// applied before the record is marked new.
		/// </summary>
		public AreaAdministrator(bool useDatabaseDefaults)
		{
			SetSQLProps();
			if(useDatabaseDefaults)
				ForceDefaults();
			MarkNew();
		}
        
		/// <summary>
		/// Not marked new: the record is loaded from the row whose primary key equals keyID.
		/// </summary>
		public AreaAdministrator(object keyID)
		{
			SetSQLProps();
			InitSetDefaults();
			LoadByKey(keyID);
		}
		 
		public AreaAdministrator(string columnName, object columnValue)
		{
			SetSQLProps();
			InitSetDefaults();
			LoadByParam(columnName,columnValue);
		}
		
		protected static void SetSQLProps() { GetTableSchema(); }		
		
		#endregion
		
		/// <summary>
        /// Creates a query on the table.
		/// </summary>
        /// <returns>SubSonic.Query</returns>
		public static Query CreateQuery()
		{
			return new Query(Schema);
		}
        /// <summary>
        /// Gets the schema.
        /// </summary>
        /// <value>The schema.</value>
		public static TableSchema.Table Schema
        {
            get
            {
				// Builds the schema on first access, so static members such as CreateQuery work
				// before any instance exists.
				if (BaseSchema == null)
					SetSQLProps();
                return BaseSchema;
            }
        }
		
		private static void GetTableSchema() 
		{
			// This guard stops repeated calls from rebuilding the schema or registering it with
			// the provider a second time.
			if(!IsSchemaInitialized)
			{
				//Schema declaration
				TableSchema.Table schema = new TableSchema.Table("domint_AreaAdministrators", TableType.Table, DataService.GetInstance("CmsDb"));
                schema.Columns = new TableSchema.TableColumnCollection();
                schema.SchemaName = @"dbo";
                //columns
                
                TableSchema.TableColumn colvarId = new TableSchema.TableColumn(schema);
                colvarId.ColumnName = "Id";
                colvarId.DataType = DbType.Int32;
                colvarId.MaxLength = 0;
                // Id is the auto-incremented primary key and is also flagged as a foreign key into
                // this same table; ChildAreaAdministrators and ParentAreaAdministrator are built
                // on that link.
                colvarId.AutoIncrement = true;
                colvarId.IsNullable = false;
                colvarId.IsPrimaryKey = true;
                colvarId.IsForeignKey = true;
                colvarId.IsReadOnly = false;
                colvarId.DefaultSetting = @"";
                colvarId.ForeignKeyTableName = "domint_AreaAdministrators";
                schema.Columns.Add(colvarId);
                
                TableSchema.TableColumn colvarAreaId = new TableSchema.TableColumn(schema);
                colvarAreaId.ColumnName = "AreaId";
                colvarAreaId.DataType = DbType.Int32;
                colvarAreaId.MaxLength = 0;
                colvarAreaId.AutoIncrement = false;
                colvarAreaId.IsNullable = false;
                colvarAreaId.IsPrimaryKey = false;
                colvarAreaId.IsForeignKey = false;
                colvarAreaId.IsReadOnly = false;
                colvarAreaId.DefaultSetting = @"";
                colvarAreaId.ForeignKeyTableName = "";
                schema.Columns.Add(colvarAreaId);
                
                TableSchema.TableColumn colvarUserId = new TableSchema.TableColumn(schema);
                colvarUserId.ColumnName = "UserId";
                colvarUserId.DataType = DbType.Int32;
                colvarUserId.MaxLength = 0;
                colvarUserId.AutoIncrement = false;
                colvarUserId.IsNullable = false;
                colvarUserId.IsPrimaryKey = false;
                colvarUserId.IsForeignKey = false;
                colvarUserId.IsReadOnly = false;
                colvarUserId.DefaultSetting = @"";
                colvarUserId.ForeignKeyTableName = "";
                schema.Columns.Add(colvarUserId);
                
                
                
                BaseSchema = schema;
                //add this schema to the provider
                //so we can query it later
                DataService.Providers["CmsDb"].AddSchema("domint_AreaAdministrators",schema);
			}
		}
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
		public int AreaId 
		{
			get { return GetColumnValue<int>(Columns.AreaId); }
			set { SetColumnValue(Columns.AreaId, value); }
		}
		  
        [XmlAttribute("UserId")]
        [Bindable(true)]
		public int UserId 
		{
			get { return GetColumnValue<int>(Columns.UserId); }
			set { SetColumnValue(Columns.UserId, value); }
		}
		
		#endregion
		
        //no ManyToMany tables defined (0) 
        
		
		#region PrimaryKey Methods		
        
        protected override void SetPrimaryKey(object oValue)
        {
            base.SetPrimaryKey(oValue);
            
            SetPKValues();
        }
        
		
		
        #endregion Primary Key Methods
    
    
    
    
        #region Relationship Properties


        #endregion
    
    
        #region ChildItem Properties
        
        
        public AreaAdministratorCollection ChildAreaAdministrators()
        {
            // Filters on Id equal to this record's own Id, so it loads the rows that share this
            // record's key.
            return new AreaAdministratorCollection().Where(AreaAdministrator.Columns.Id, Id).Load();
        }


        #endregion
    	
	    #region ForeignKey Properties
	    
        /// <summary>
        /// Returns a AreaAdministrator ActiveRecord object related to this AreaAdministrator
        /// 
        /// </summary>
        public RalvoLio.Data.AreaAdministrator ParentAreaAdministrator
        {
            // Fetches by this record's own Id. The setter copies the given record's Id into this
            // one, and a null value throws when value.Id is read.
            get { return AreaAdministrator.FetchByID(this.Id); }
            set { SetColumnValue("Id", value.Id); }
        }
	    
	    
	    #endregion
    
    
	    
		
        #region ActiveRecord methods
        
        
	    /// <summary>
        /// insert a new record
        /// </summary>
	    public static void Insert(int varAreaId,int varUserId)
	    {
		    AreaAdministrator item = new AreaAdministrator();
		    
            item.AreaId = varAreaId;
            
            item.UserId = varUserId;
            
        
	        // The audit name comes from the request's user when an HttpContext exists, and from
	        // the thread principal otherwise, for example in background work.
	        if (System.Web.HttpContext.Current != null)
	            item.Save(System.Web.HttpContext.Current.User.Identity.Name);
	        else
	            item.Save(System.Threading.Thread.CurrentPrincipal.Identity.Name);
	    }
	    
        /// <summary>
        /// Updates an existing record
        /// </summary>
	    public static void Update(int varId,int varAreaId,int varUserId)
	    {
		    AreaAdministrator item = new AreaAdministrator();
		    
		        item.Id = varId;
        
		        item.AreaId = varAreaId;
        
		        item.UserId = varUserId;
        
        // Marking the record as not new makes Save update the row with varId instead of inserting;
        // all three columns are written.
        item.IsNew = false;
        
	        if (System.Web.HttpContext.Current != null)
	            item.Save(System.Web.HttpContext.Current.User.Identity.Name);
	        else
	            item.Save(System.Threading.Thread.CurrentPrincipal.Identity.Name);
        }
        
        #endregion
        
        #region Typed Columns
        
        public static TableSchema.TableColumn IdColumn
        {
            // Index 0 matches Id being the first column added in GetTableSchema; AreaId and UserId
            // are at 1 and 2.
            get { return Schema.Columns[0]; }
            
        }
        
        
        public static TableSchema.TableColumn AreaIdColumn
        {
            get { return Schema.Columns[1]; }
            
        }
        
        
        public static TableSchema.TableColumn UserIdColumn
        {
            get { return Schema.Columns[2]; }
            
        }
        
        
        
        #endregion
        
        #region Update PK Collections
        
        /// <summary>
        /// Has no body, so SetPrimaryKey changes only the key itself.
        /// </summary>
        public void SetPKValues()
        {
        }
        
        #endregion
        
        #region Deep Save
        
        /// <summary>
        /// With no child collections to save, this is a plain Save.
        /// </summary>
        public void DeepSave()
        {
            Save();
        }
        
        #endregion
		#region Columns Struct
		/// <summary>
		/// Column-name strings used by the property getters and setters and by query filters such
		/// as the one in ChildAreaAdministrators.
		/// </summary>
		public struct Columns
		{
			 public static string Id = @"Id";
			 public static string AreaId = @"AreaId";
			 public static string UserId = @"UserId";
						
		}
		#endregion
    }
}
