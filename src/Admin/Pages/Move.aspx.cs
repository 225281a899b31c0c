/*
 * Lets a user choose a new parent for a content page and then carries out the move. OnInit reads
 * page_id and parent_id from the query string into nullable fields, and Page_Load picks its mode
 * from which of them are set. With only page_id it lists the root page of each visible area, and
 * each item's move link calls this page again with that root as parent_id; _MoveHierarchyItems
 * renders child levels in the same markup. With both ids it checks rights, reparents the page,
 * moves its subtree into the parent's area and redirects to the page.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using SubSonic;

using RalvoLio.Data;

using RalvoLio.Helpers;

namespace RalvoLio.Admin.Pages
{
    public partial class Move : System.Web.UI.Page
    {
        #region Private Members

        /// <summary>
        /// These stay null when the query value is missing or is not an int. A request with only
        /// parent_id does nothing in Page_Load.
        /// </summary>
        private int? _pageId = null;
        private int? _parentId = null;

        #endregion

        #region Constructors

        public Move()
        {

        }

        #endregion

        #region Page Events

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            int tempValue;

            //
            // Get the values passed into this page
            if (!string.IsNullOrEmpty(Request.QueryString["parent_id"]))
            {
                tempValue = 0;

                if (int.TryParse(Request.QueryString["parent_id"], out tempValue))
                {
                    _parentId = tempValue;
                }
            }

            if (!string.IsNullOrEmpty(Request.QueryString["page_id"]))
            {
                tempValue = 0;

                if (int.TryParse(Request.QueryString["page_id"], out tempValue))
                {
                    _pageId = tempValue;
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ContentPageCollection areasCollection;

            //
            // If we only have a page id
            if (_pageId.HasValue && !_parentId.HasValue)
            {
                //
                // Fetch the child pages
                areasCollection = null;

                // System administrators get every area's root page that is not marked deleted.
                // Everyone else gets only root pages in areas they administer.
                if (SecurityHelpers.IsSystemAdministrator(Session))
                {
                    areasCollection = DB.Select(
                            ContentPage.IdColumn.QualifiedName,
                            ContentPage.AreaIdColumn.QualifiedName,
                            ContentPage.ParentIdColumn.QualifiedName,
                            Area.TitleColumn.QualifiedName,
                            Area.PositionColumn.QualifiedName
                        )
                        .From(Area.Schema)
                        .InnerJoin(ContentPage.AreaIdColumn, Area.IdColumn)
                        .Where(ContentPage.ParentIdColumn.ToString()).IsNull()
                        .And(ContentPage.IsDeletedColumn.ToString()).IsNotEqualTo(1)
                        .ExecuteAsCollection<ContentPageCollection>();
                }
                else
                {
                    areasCollection = DB.Select(
                            ContentPage.IdColumn.QualifiedName,
                            ContentPage.AreaIdColumn.QualifiedName,
                            ContentPage.ParentIdColumn.QualifiedName,
                            Area.TitleColumn.QualifiedName,
                            Area.PositionColumn.QualifiedName
                        )
                        .From(Area.Schema)
                        .InnerJoin(AreaAdministrator.AreaIdColumn, Area.IdColumn)
                        .InnerJoin(ContentPage.AreaIdColumn, Area.IdColumn)
                        .Where(AreaAdministrator.UserIdColumn.ToString())
                        .IsEqualTo(SecurityHelpers.GetLoggedInUserId(Session).Value)
                        .OrderAsc(Area.PositionColumn.ToString())
                        .And(ContentPage.ParentIdColumn.ToString()).IsNull()
                        .And(ContentPage.IsDeletedColumn.ToString()).IsNotEqualTo(1)
                        .ExecuteAsCollection<ContentPageCollection>();
                }

                //
                // Loop throught the child pages
                StringBuilder toHierarchy = new StringBuilder();
                toHierarchy.Append("<ul>");
                for(int i = 0; i < areasCollection.Count; i++)
                {
                    toHierarchy.Append("<li>");
                    // The hidden input carries the root page's id and the title is HTML-encoded.
                    // The move link puts the page being moved in page_id and this root page in
                    // parent_id.
                    toHierarchy.Append(string.Format("<input class=\"page_id_val\" type=\"hidden\" value=\"{0}\" />", areasCollection[i].Id));
                    toHierarchy.Append(string.Format("<a class=\"expand_link\" href=\"#\">{0}</a>", HttpUtility.HtmlEncode(areasCollection[i].Title)));
                    toHierarchy.Append(string.Format("<a class=\"move_link\" href=\"{0}/Admin/Pages/Move.aspx?page_id={1}&parent_id={2}\">", UrlHelpers.GetWebRoot(Request), _pageId, areasCollection[i].Id));
                    toHierarchy.Append(string.Format("<img src=\"{0}/Images/move_arrow.gif\" />", UrlHelpers.GetWebRoot(Request)));
                    toHierarchy.Append("</a>");
                    toHierarchy.Append("</li>");
                }
                toHierarchy.Append("</ul>");

                //
                // Set data
                pageToMoveId.Value = _pageId.ToString();

                // The markup goes into the literal as it is; the titles in it were encoded above.
                ltrSiteHierarchy.Text = toHierarchy.ToString();
            }
            //
            // If we have a page id and a parent id
            else if (_parentId.HasValue && _pageId.HasValue)
            {
                //
                // Fetch the parent page and the page to be moved
                ContentPage parentPage = ContentPage.FetchByID(_parentId);
                // Either fetch may return null for an id with no row. A system administrator
                // passes the check below whatever the fetches return; anyone else needs both pages
                // to exist and must administer both areas, the source and the target. If a system
                // administrator gives a missing page or parent, the update is skipped but the
                // redirect still happens.
                ContentPage pageToMove = ContentPage.FetchByID(_pageId);

                //
                // Make sure we should even be doing this
                if (SecurityHelpers.IsSystemAdministrator(Session) ||
                    (parentPage != null && pageToMove != null
                    && SecurityHelpers.IsAreaAdministrator(Session, parentPage.AreaId)
                    && SecurityHelpers.IsAreaAdministrator(Session, pageToMove.AreaId)))
                {
                    //
                    // Update the parent id of the page to be moved
                    if (pageToMove != null && parentPage != null)
                    {
                        // The page takes the parent's area as well as its parent id. For example,
                        // page 12 of area 2 moved under page 40 of area 5 gets AreaId 5 and
                        // ParentId 40, and the stored procedure then gives its descendants area 5.
                        pageToMove.AreaId = parentPage.AreaId;
                        pageToMove.ParentId = parentPage.Id;
                        pageToMove.Save();

                        //
                        // Update the area ids of the rest of the tree - make sure all pages are in the same area
                        SPs.UpdateAreasForContentPageChildTree(pageToMove.Id, parentPage.AreaId).Execute();
                    }

                    //
                    // Redirect
                    Response.Redirect(string.Format("{0}/Default.aspx?page_id={1}", UrlHelpers.GetWebRoot(Request), _pageId));
                }
                else
                {
                    //
                    // Display the security error
                    pnlSecurityError.Visible = true;
                    pnlPageContent.Visible = false;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the application root without a trailing slash, for links in the page markup.
        /// </summary>
        public string GetWebRoot()
        {
            return UrlHelpers.GetWebRoot(Request);
        }

        #endregion
    }
}
