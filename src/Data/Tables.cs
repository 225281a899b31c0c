/*
 * Maps the user table of the CmsDb provider for the SubSonic ActiveRecord library. User builds its
 * four-column schema once on first use and registers it with the provider. It exposes each column
 * as a typed property read and written by column name, and offers static Insert and Update helpers
 * that save with the current identity name. UserCollection is the matching list type with an
 * in-memory filter over its where clauses, and Tables names the provider's tables.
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
    /// Strongly-typed collection for the User class.
    /// </summary>
    [Serializable]
	public class UserCollection : ActiveList<User, UserCollection>
	{	   
		public UserCollection() {}
        
        /// <summary>
        /// Filters an existing collection based on the set criteria. This is an in-memory filter
        /// </summary>
        /// <returns>UserCollection</returns>
        public UserCollection Filter()
        {
            // Walks backwards so removing an item does not shift the ones still to visit. Each
            // where clause looks up the property named by its column. Only Equals comparisons can
            // remove an item, and other comparisons are ignored. The first failing clause removes
            // the item and stops checking it.
            for (int i = this.Count - 1; i > -1; i--)
            {
                User o = this[i];
                foreach (SubSonic.Where w in this.wheres)
                {
                    bool remove = false;
                    System.Reflection.PropertyInfo pi = o.GetType().GetProperty(w.ColumnName);
                    if (pi.CanRead)
                    {
                        object val = pi.GetValue(o, null);
                        switch (w.Comparison)
                        {
                            case SubSonic.Comparison.Equals:
                                // Uses object equality on boxed values, so types must match: an
                                // int property of 5 against a parameter value of 5L counts as
                                // unequal and removes the item.
                                if (!val.Equals(w.ParameterValue))
                                {
                                    remove = true;
                                }
                                break;
                        }
                    }
                    if (remove)
                    {
                        this.Remove(o);
                        break;
                    }
                }
            }
            return this;
        }
	}

	/// <summary>
	/// This is an ActiveRecord class which wraps the domint_Users table.
	/// </summary>
	[Serializable]
	public class User : ActiveRecord<User>, IActiveRecord
		{
			#region .ctors and Default Settings
			
			/// <summary>
			/// Sets up the schema, applies defaults and marks the record new, so a later Save
			/// inserts it.
			/// </summary>
			public User()
			{
			  SetSQLProps();
			  InitSetDefaults();
			  MarkNew();
			}
			
		    private void InitSetDefaults() { SetDefaults(); }
		    
		    /// <summary>
		    /// Applies database defaults only when asked; otherwise columns start without defaults.
		    /// </summary>
		    public User(bool useDatabaseDefaults)
			{
				SetSQLProps();
				if(useDatabaseDefaults)
					ForceDefaults();
				MarkNew();
			}
        
			/// <summary>
			/// Loads the row whose primary key equals keyID.
			/// </summary>
			public User(object keyID)
			{
				SetSQLProps();
				InitSetDefaults();
				LoadByKey(keyID);
			}
			 
			/// <summary>
			/// Loads the row matching the value of the named column.
			/// </summary>
			public User(string columnName, object columnValue)
			{
				SetSQLProps();
				InitSetDefaults();
				LoadByParam(columnName,columnValue);
			}
				
			protected static void SetSQLProps() { GetTableSchema(); }
			
		#endregion
		#region Schema and Query Accessor	
		public static Query CreateQuery()
		{
			return new Query(Schema);
		}
		/// <summary>
		/// Builds the schema on first use, while BaseSchema is still null.
		/// </summary>
		public static TableSchema.Table Schema
		{
			get
			{
				if (BaseSchema == null)
					SetSQLProps();
					
				return BaseSchema;
			}
		}
		
		/// <summary>
		/// Runs only while the schema is uninitialized. It describes the four columns in order,
		/// stores the result in BaseSchema and registers it with the CmsDb provider under the table
		/// name so queries can resolve it.
		/// </summary>
		private static void GetTableSchema() 
		{
			if(!IsSchemaInitialized)
			{
				//Schema declaration
				TableSchema.Table schema = new TableSchema.Table("domint_Users", TableType.Table, DataService.GetInstance("CmsDb"));
				schema.Columns = new TableSchema.TableColumnCollection();
                schema.SchemaName = @"dbo";
				//columns
				
				TableSchema.TableColumn colvarId = new TableSchema.TableColumn(schema);
				colvarId.ColumnName = "Id";
				colvarId.DataType = DbType.Int32;
				colvarId.MaxLength = 0;
				// Id is an auto-increment primary key, so the database assigns it on insert.
				colvarId.AutoIncrement = true;
				colvarId.IsNullable = false;
				colvarId.IsPrimaryKey = true;
				colvarId.IsForeignKey = false;
				colvarId.IsReadOnly = false;
				colvarId.DefaultSetting = @"";
				colvarId.ForeignKeyTableName = "";
				schema.Columns.Add(colvarId);
				
				TableSchema.TableColumn colvarLogin = new TableSchema.TableColumn(schema);
				// Login and DisplayName are required strings of at most 100 characters.
				colvarLogin.ColumnName = "Login";
				colvarLogin.DataType = DbType.String;
				colvarLogin.MaxLength = 100;
				colvarLogin.AutoIncrement = false;
				colvarLogin.IsNullable = false;
				colvarLogin.IsPrimaryKey = false;
				colvarLogin.IsForeignKey = false;
				colvarLogin.IsReadOnly = false;
				colvarLogin.DefaultSetting = @"";
				colvarLogin.ForeignKeyTableName = "";
				schema.Columns.Add(colvarLogin);
				
				TableSchema.TableColumn colvarDisplayName = new TableSchema.TableColumn(schema);
				colvarDisplayName.ColumnName = "DisplayName";
				colvarDisplayName.DataType = DbType.String;
				colvarDisplayName.MaxLength = 100;
				colvarDisplayName.AutoIncrement = false;
				colvarDisplayName.IsNullable = false;
				colvarDisplayName.IsPrimaryKey = false;
				colvarDisplayName.IsForeignKey = false;
				colvarDisplayName.IsReadOnly = false;
				colvarDisplayName.DefaultSetting = @"";
				colvarDisplayName.ForeignKeyTableName = "";
				schema.Columns.Add(colvarDisplayName);
				
				TableSchema.TableColumn colvarIsSystemAdministrator = new TableSchema.TableColumn(schema);
				colvarIsSystemAdministrator.ColumnName = "IsSystemAdministrator";
				colvarIsSystemAdministrator.DataType = DbType.Boolean;
				colvarIsSystemAdministrator.MaxLength = 0;
				colvarIsSystemAdministrator.AutoIncrement = false;
				colvarIsSystemAdministrator.IsNullable = false;
				colvarIsSystemAdministrator.IsPrimaryKey = false;
				colvarIsSystemAdministrator.IsForeignKey = false;
				colvarIsSystemAdministrator.IsReadOnly = false;
				colvarIsSystemAdministrator.DefaultSetting = @"";
				colvarIsSystemAdministrator.ForeignKeyTableName = "";
				schema.Columns.Add(colvarIsSystemAdministrator);
				
				
				BaseSchema = schema;
				//add this schema to the provider
				//so we can query it later
				DataService.Providers["CmsDb"].AddSchema("domint_Users",schema);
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
		  
		[XmlAttribute("Login")]
		[Bindable(true)]
		public string Login 
		{
			get { return GetColumnValue<string>(Columns.Login); }
			set { SetColumnValue(Columns.Login, value); }
		}
		  
		[XmlAttribute("DisplayName")]
		[Bindable(true)]
		public string DisplayName 
		{
			get { return GetColumnValue<string>(Columns.DisplayName); }
			set { SetColumnValue(Columns.DisplayName, value); }
		}
		  
		[XmlAttribute("IsSystemAdministrator")]
		[Bindable(true)]
		public bool IsSystemAdministrator 
		{
			get { return GetColumnValue<bool>(Columns.IsSystemAdministrator); }
			set { SetColumnValue(Columns.IsSystemAdministrator, value); }
		}
		
		#endregion
		
			
		//no foreign key tables defined (0)
		
		
		
		
		#region ObjectDataSource support
		
		
		/// <summary>
		/// Inserts a record, can be used with the Object Data Source
		/// </summary>
		public static void Insert(string varLogin,string varDisplayName,bool varIsSystemAdministrator)
		{
			// The new record gets defaults and is marked new, so Save inserts it. The identity
			// name of the web request, or of the thread principal outside one, is passed to Save.
			User item = new User();
			
			item.Login = varLogin;
			
			item.DisplayName = varDisplayName;
			
			item.IsSystemAdministrator = varIsSystemAdministrator;
			
		
			if (System.Web.HttpContext.Current != null)
				item.Save(System.Web.HttpContext.Current.User.Identity.Name);
			else
				item.Save(System.Threading.Thread.CurrentPrincipal.Identity.Name);
		}
		
		/// <summary>
		/// Updates a record, can be used with the Object Data Source
		/// </summary>
		public static void Update(int varId,string varLogin,string varDisplayName,bool varIsSystemAdministrator)
		{
		User item = new User();
				
				item.Id = varId;
				
				item.Login = varLogin;
				
				item.DisplayName = varDisplayName;
				
				item.IsSystemAdministrator = varIsSystemAdministrator;
				
			// The record is built without loading the row; clearing IsNew makes Save update the
			// row with Id varId instead of inserting.
			item.IsNew = false;
			if (System.Web.HttpContext.Current != null)
				item.Save(System.Web.HttpContext.Current.User.Identity.Name);
			else
				item.Save(System.Threading.Thread.CurrentPrincipal.Identity.Name);
		}
        #endregion
        
        #region Typed Columns
        
        /// <summary>
        /// The typed column accessors index Schema.Columns by position, so they depend on the order
        /// in which GetTableSchema adds the columns: Id 0, Login 1, DisplayName 2,
        /// IsSystemAdministrator 3.
        /// </summary>
        public static TableSchema.TableColumn IdColumn
        {
            get { return Schema.Columns[0]; }
        }
        
        public static TableSchema.TableColumn LoginColumn
        {
            get { return Schema.Columns[1]; }
        }
        
        public static TableSchema.TableColumn DisplayNameColumn
        {
            get { return Schema.Columns[2]; }
        }
        
        public static TableSchema.TableColumn IsSystemAdministratorColumn
        {
            get { return Schema.Columns[3]; }
        }
        
        #endregion
        
        #region Columns Struct
        /// <summary>
        /// Column names the property accessors pass to GetColumnValue and SetColumnValue.
        /// </summary>
        public struct Columns
		{
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			 	
			 public static string Id = @"Id";
			 
			 	
			 public static string Login = @"Login";
			 
			 	
			 public static string DisplayName = @"DisplayName";
			 
			 	
			 public static string IsSystemAdministrator = @"IsSystemAdministrator";
			 
		}
        #endregion
        #region Update PK Collections
        #endregion
        #region Deep Save
        #endregion
	}
}

namespace RalvoLio.Data
{
	/// <summary>
	/// Names of the tables of the CmsDb provider.
	/// </summary>
	public struct Tables
	{
		/// <summary>
		/// Table names for building queries by name, as LeftMenu does with ContentPage.
		/// </summary>
		public static string Area = @"domint_Areas";
		public static string ContentPage = @"domint_ContentPages";
		public static string ContentPageSection = @"domint_ContentPageSections";
		public static string User = @"domint_Users";
		public static string AreaAdministrator = @"domint_AreaAdministrators";
	}
}
