/*
 * Exposes data-object methods that read and write ContentPageSection rows through SubSonic. Select
 * methods fill collections from readers, while Insert and Update build an entity and save it under
 * the current user name. That name is resolved lazily and cached per controller instance. Update
 * marks a fresh object as old so that Save writes to the existing row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Web;
using SubSonic;

namespace RalvoLio.Data
{
    [DataObject]
    public class ContentPageSectionController
    {
        // Preload our schema..
        ContentPageSection thisSchemaLoad = new ContentPageSection();
        private string userName = String.Empty;
        protected string UserName
        {
            get
            {
                // An empty string means not yet resolved, so if the identity name is itself empty
                // it is looked up again on every access.
                if (userName.Length == 0) 
                {
                    if (HttpContext.Current != null)
                    {
                        userName=HttpContext.Current.User.Identity.Name;
                    }
                    else
                    {
                        userName=System.Threading.Thread.CurrentPrincipal.Identity.Name; 
                    }
                }
                return userName;
            }
        }
        
        
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public ContentPageSectionCollection FetchAll()
        {
            ContentPageSectionCollection coll = new ContentPageSectionCollection();
            Query qry = new Query(ContentPageSection.Schema);
            coll.LoadAndCloseReader(qry.ExecuteReader());
            return coll;
        }

        [DataObjectMethod(DataObjectMethodType.Select, false)]
        public ContentPageSectionCollection FetchByID(object Id)
        {
            // Returns a collection, which may be empty, rather than a single item; the filter
            // names the column by string.
            ContentPageSectionCollection coll = new ContentPageSectionCollection().Where("Id", Id).Load();
            return coll;
        }
        [DataObjectMethod(DataObjectMethodType.Select, false)]
        public ContentPageSectionCollection FetchByQuery(Query qry)
        {
            ContentPageSectionCollection coll = new ContentPageSectionCollection();
            coll.LoadAndCloseReader(qry.ExecuteReader());
            return coll;
        }
		
		[DataObjectMethod(DataObjectMethodType.Delete, true)]
        public bool Delete(object Id)
		{
            // True only when exactly one row was affected; zero or several give false.
            return (ContentPageSection.Delete(Id) == 1);
        }
		
		[DataObjectMethod(DataObjectMethodType.Delete, false)]
		public bool Destroy(object Id)
		{
            return (ContentPageSection.Destroy(Id) == 1);
		}
		
		        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        public void Insert(int PageId,string SectionName,string SectionContent,bool IsDeleted)
		{
			ContentPageSection item = new ContentPageSection();
            
			item.PageId = PageId;

			item.SectionName = SectionName;

			item.SectionContent = SectionContent;

			item.IsDeleted = IsDeleted;

			item.Save(UserName);
		}
		
		   [DataObjectMethod(DataObjectMethodType.Update, true)]
        public void Update(int Id,int PageId,string SectionName,string SectionContent,bool IsDeleted)
		{
			ContentPageSection item = new ContentPageSection();
			// MarkOld and IsLoaded make Save update row Id instead of inserting, and every column
			// is overwritten with the given values.
			item.MarkOld();
			item.IsLoaded = true;
			item.Id = Id;

			item.PageId = PageId;

			item.SectionName = SectionName;

			item.SectionContent = SectionContent;

			item.IsDeleted = IsDeleted;

			item.Save(UserName);
		}
	}
}
