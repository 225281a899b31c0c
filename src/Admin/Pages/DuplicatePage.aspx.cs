/*
 * Copies a content page together with all of its content sections, then opens the copy in edit
 * mode. OnInit keeps the raw page_id string from the query string. Page_Load performs the whole
 * copy on any request that carries one, not only on a postback. Only a system administrator or an
 * administrator of the page's area gets a copy; anyone else sees the security-error panel instead
 * of the page content.
 */
using System;
using System.Data;

using System.Net.Mail;

using System.Web;
using System.Xml.XPath;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using RalvoLio.Helpers;
using RalvoLio.Data;
using RalvoLio.X509;
using RalvoLio.Exceptions;

using SubSonic;

namespace RalvoLio.Admin.Pages
{
    public class DuplicatePage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Panel pnlSecurityError;
        protected System.Web.UI.WebControls.Panel pnlPageContent;

        //
        // Query String Parameters
         // page_id                 - required

         //
         // Template variables
        private String _pageId = "";

        protected override void OnInit(EventArgs e)
        {
            //
            // Call Base
            //
            base.OnInit(e);

            //
            // Check if a page id was provided in the query string
            //
            if (!String.IsNullOrEmpty(Request.QueryString["page_id"]))
            {
                _pageId = Request.QueryString["page_id"];
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(_pageId))
            {
                //
                // Get the target page
                //
                ContentPage page = ContentPage.FetchByID(_pageId);

                // The sections are read by page id before the permission check and are used only
                // if that check passes.
                ContentPageSectionCollection contentPageSections = DB.Select().From(Tables.ContentPageSection)
                    .Where(ContentPageSection.PageIdColumn).IsEqualTo(_pageId)
                    .ExecuteAsCollection<ContentPageSectionCollection>();

                if (SecurityHelpers.IsSystemAdministrator(Session) || SecurityHelpers.IsAreaAdministrator(Session, page.AreaId))
                {
                    // The copy keeps the area, parent, template and position of the original, so
                    // it sits beside it. Only the title changes: "About" becomes "Copy of About".
                    ContentPage newPage = new ContentPage();
                    newPage.AreaId = page.AreaId;
                    newPage.ParentId = page.ParentId;
                    newPage.ContentTemplate = page.ContentTemplate;
                    newPage.Title = string.Format("Copy of {0}", page.Title);
                    newPage.Position = page.Position;
                    newPage.Save();

                    // Runs after newPage.Save() so that each copied section can point at
                    // newPage.Id. A page with no sections yields a copy with none.
                    foreach (ContentPageSection existingContentPageSection in contentPageSections)
                    {
                        ContentPageSection newContentPageSection = new ContentPageSection();
                        newContentPageSection.PageId = newPage.Id;
                        newContentPageSection.SectionName = existingContentPageSection.SectionName;
                        newContentPageSection.SectionContent = existingContentPageSection.SectionContent;
                        newContentPageSection.Save();
                    }

                    // Opens the new page through Default.aspx in edit mode, passing its new id.
                    Response.Redirect(string.Format("{0}/Default.aspx?page_id={1}&page_mode=Edit", UrlHelpers.GetWebRoot(Request), newPage.Id)); 
                }
                else
                {
                    pnlSecurityError.Visible = true;
                    pnlPageContent.Visible = false;
                }

               
            }
        }
    }
}
