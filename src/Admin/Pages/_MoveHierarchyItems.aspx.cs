/*
 * Renders one level of the page tree for the move page. That level is the children of parent_id
 * that are not deleted, in the same list markup Move.aspx builds for area root pages. OnInit
 * parses parent_id and page_id from the query string. Page_Load renders only when both are ints;
 * otherwise ltrItems is left as it is. Each item's move link sends page_id, with the listed child
 * as parent_id, back to Move.aspx, which performs the rights check and the move.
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
    /// <summary>
    /// Add pages to the "move" page's site hierarchy
    /// </summary>
    public partial class _MoveHierarchyItems : System.Web.UI.Page
    {
        #region Private Members

        /// <summary>
        /// Null when the value is absent or does not parse as an int.
        /// </summary>
        private int? _parentId = null;
        private int? _pageId = null;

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
            //
            // If we have a parent id
            if (_parentId.HasValue && _pageId.HasValue)
            {
                //
                // Fetch the child pages
                ContentPageCollection areasCollection = DB.Select().From(Tables.ContentPage).Where(ContentPage.ParentIdColumn.ToString()).IsEqualTo(_parentId).And(ContentPage.IsDeletedColumn.ToString()).IsNotEqualTo(1).ExecuteAsCollection<ContentPageCollection>();

                //
                // Loop throught the child pages
                StringBuilder toHierarchy = new StringBuilder();
                toHierarchy.Append("<ul>");
                // Children come in the order the query returns them, since no sort is applied. The
                // page being moved is found by comparing ids, so it is never offered as its own
                // new parent.
                foreach (ContentPage parentPage in areasCollection)
                {
                    // Don't render the page being moved
                    if (_pageId != parentPage.Id)
                    {
                        toHierarchy.Append("<li>");
                        toHierarchy.Append(string.Format("<input class=\"page_id_val\" type=\"hidden\" value=\"{0}\" />", parentPage.Id));
                        toHierarchy.Append(string.Format("<a class=\"expand_link\" href=\"#\">{0}</a>", HttpUtility.HtmlEncode(parentPage.Title)));
                        // In this link parent_id is this child's id, the candidate new parent.
                        toHierarchy.Append(string.Format("<a class=\"move_link\" href=\"{0}/Admin/Pages/Move.aspx?page_id={1}&parent_id={2}\">", UrlHelpers.GetWebRoot(Request), _pageId, parentPage.Id));
                        toHierarchy.Append(string.Format("<img src=\"{0}/Images/move_arrow.gif\" />", UrlHelpers.GetWebRoot(Request)));
                        toHierarchy.Append("</a>");
                        toHierarchy.Append("</li>");
                    }
                }
                toHierarchy.Append("</ul>");

                ltrItems.Text = toHierarchy.ToString();
            }
        }

        #endregion
    }
}
