using System;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RalvoLio.Data;
using RalvoLio.Helpers;
using SubSonic;

namespace RalvoLio.Admin.Pages
{
    public partial class DeletePage : Page
    {
        #region Fields

        /// <summary>
        /// Stays empty when the query string has no page_id; then both load and delete do nothing.
        /// </summary>
        private string _pageId = "";

        #endregion

        #region Page event handlers

        /// <summary>
        /// Initialize any state prior to the controls on the page being created.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Read in OnInit so _pageId is already set when Page_Load and the button handlers run
            // on a postback.
            if (!string.IsNullOrEmpty(Request.QueryString["page_id"]))
            {
                _pageId = Request.QueryString["page_id"];
            }
        }

        /// <summary>
        /// Carry out page load processing.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_pageId))
            {
                // The children are looked up to choose which delete panel to show.
                ContentPage objPage = ReadOnlyRecord<ContentPage>.FetchByID(_pageId);

                ContentPageCollection childPages = DB.Select()
                                                   .From(Tables.ContentPage)
                                                   .Where(ContentPage.ParentIdColumn).IsEqualTo(objPage.Id)
                                                   .And(ContentPage.IsDeletedColumn.ToString()).IsNotEqualTo(1)
                                                   .ExecuteAsCollection<ContentPageCollection>();

                // Only SysAdmin and Area Admins should ever get here.
                if (SecurityHelpers.IsSystemAdministrator(Session) || SecurityHelpers.IsAreaAdministrator(Session, objPage.AreaId))
                {
                    // Decide what kind of deletion to offer (tree or single).
                    if (childPages.Count > 0)
                    {
                        pnlPageTreeDelete.Visible = true;
                    }
                    else
                    {
                        pnlSinglePageDelete.Visible = true;
                    }

                    // Update headline.
                    ltrPageTitleTree.Text = objPage.Title;
                    ltrPageTitleSingle.Text = objPage.Title;
                }
                else
                {
                    // The whole content panel is hidden, so neither delete option is offered.
                    pnlSecurityError.Visible = true;
                    pnlPageContent.Visible = false;
                }
            }
        }

        #endregion

        #region Control event handlers

        /// <summary>
        /// Handle the Delete button's Click event.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Page rights are checked again here, because a postback can arrive without the
            // load-time check having shown the options.
            if (!string.IsNullOrEmpty(_pageId))
            {
                //Get the current content page to be deleted
                ContentPage deleteMe = ReadOnlyRecord<ContentPage>.FetchByID(_pageId);

                // Only SysAdmin and Area Admins may delete pages.
                if (!(SecurityHelpers.IsSystemAdministrator(Session) || SecurityHelpers.IsAreaAdministrator(Session, deleteMe.AreaId)))
                {
                    pnlSecurityError.Visible = true;
                    pnlPageContent.Visible = false;
                    return;
                }

                //Setup list to play transactions
                List<SqlQuery> xList = new List<SqlQuery>();

                // Handle deleting the current ContentPage, a simple solution
                SqlQuery x = DB.Update<ContentPage>().Set(ContentPage.IsDeletedColumn).EqualTo(1).Where(ContentPage.IdColumn).IsEqualTo(_pageId);
                // Deletion is a soft delete: IsDeleted is set to 1 and the row stays.
                xList.Add(x);

                //Update the current active section's to be deleted as well
                SqlQuery sXA = 
                    DB
                    .Update<ContentPageSection>()
                    .Set(ContentPageSection.IsDeletedColumn).EqualTo(1)
                    .Where(ContentPageSection.PageIdColumn).IsEqualTo(_pageId);

                xList.Add(sXA);

                // Additional actions for content page delete, depending on the option chosen.
                if (rblOptions.SelectedValue.ToUpper() == "ALL")
                {
                    // Delete the page's whole child tree
                    SPs.DeleteContentPageChildTree(deleteMe.Id).Execute();
                }
                else
                {
                    // For a single delete, direct children move up to the deleted page's parent.
                    // For example, if page 7 under page 3 is deleted, its children get ParentId 3.
                    SqlQuery sX = 
                        DB
                        .Update<ContentPage>()
                        .Set(ContentPage.ParentIdColumn).EqualTo(deleteMe.ParentId)
                        .Where(ContentPage.ParentIdColumn).IsEqualTo(_pageId);
                    
                    xList.Add(sX);
                }

                //Play transactions against DB
                SqlQuery.ExecuteTransaction(xList);

                // Send the browser back to wherever we came from.
                // Yes, this is a bit of a POST->POST->GET chain, but I prefer it to dumping all
                // the control logic in DeletePage.ascx.cs, or faffing about with querystring keys.
                Response.Redirect(string.Format("{0}/Default.aspx?page_id={1}", UrlHelpers.GetWebRoot(Request), deleteMe.ParentId));
            }
        }

        /// <summary>
        /// Handle the Cancel button's Click event.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect(string.Format("{0}/Default.aspx?page_id={1}", UrlHelpers.GetWebRoot(Request), _pageId));
        }

        #endregion
    }
}
