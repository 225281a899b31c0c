/*
 * Data-source controller for User rows, with select, delete, insert and update methods marked for
 * designer binding through DataObjectMethod. Reads run User.Schema queries or load a
 * UserCollection. Writes build a User object and save it under the current user's name.
 */
using System;
using System.ComponentModel;
using System.Data;
using SubSonic;
using SubSonic.Utilities;
using System.Web;
using System.Threading;

namespace RalvoLio.Data
{
    /// <summary>
    /// Controller class for user
    /// </summary>
    [DataObject]
    public partial class UserController
    {
        // Preload our schema..
        User thisSchemaLoad = new User();
        /// <summary>
        /// Filled on first read from the web request's user, or from the thread principal outside a
        /// request, then cached for this instance. An empty name is looked up again on each read.
        /// </summary>
        private string userName = String.Empty;
        protected string UserName
        {
            get
            {
                if (userName.Length == 0)
                {
                    if (HttpContext.Current != null)
                        userName = HttpContext.Current.User.Identity.Name;
                    else
                        userName = Thread.CurrentPrincipal.Identity.Name;
                }
                return userName;
            }
        }
        
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public UserCollection FetchAll()
        {
            UserCollection coll = new UserCollection();
            Query qry = new Query(User.Schema);
            coll.LoadAndCloseReader(qry.ExecuteReader());
            return coll;
        }

        [DataObjectMethod(DataObjectMethodType.Select, false)]
        public UserCollection FetchByID(object Id)
        {
            UserCollection coll = new UserCollection().Where("Id", Id).Load();
            return coll;
        }

        [DataObjectMethod(DataObjectMethodType.Select, false)]
        public UserCollection FetchByQuery(Query qry)
        {
            UserCollection coll = new UserCollection();
            coll.LoadAndCloseReader(qry.ExecuteReader());
            return coll;
        }

        /// <summary>
        /// Returns true only when exactly one row was affected; Destroy below follows the same
        /// rule.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete, true)]
        public bool Delete(object Id)
        {
            return (User.Delete(Id) == 1);
        }
        
        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public bool Destroy(object Id)
        {
            return (User.Destroy(Id) == 1);
        }


        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        public void Insert(string Login,string DisplayName,bool IsSystemAdministrator) 
        {
            User item = new User();
            
            item.Login = Login;
            
            item.DisplayName = DisplayName;
            
            item.IsSystemAdministrator = IsSystemAdministrator;
        
            // Saved with UserName recorded as the acting user.
            item.Save(UserName);
        }

        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public void Update(int Id,string Login,string DisplayName,bool IsSystemAdministrator) 
        {
            // MarkOld and IsLoaded make Save treat this object as the existing row with the given
            // Id, so Save issues an update rather than an insert.
            User item = new User();
            item.MarkOld();
            item.IsLoaded = true;
			
			item.Id = Id;
			
			item.Login = Login;
			
			item.DisplayName = DisplayName;
			
			item.IsSystemAdministrator = IsSystemAdministrator;
			
            item.Save(UserName);
        }
    }
}
