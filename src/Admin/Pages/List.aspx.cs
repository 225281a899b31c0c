/*
 * Shows the non-deleted child pages of the page named by page_id, ordered by position, and saves a
 * new order posted back in a hidden field. Access needs system administrator rights or
 * administration of the parent page's area. On a postback the new positions are written first and
 * the list is reloaded afterwards, so the repeater shows the saved order. UpDownControlMarkup
 * builds the move arrows for one row and depends on _pageCount, which Page_Load sets, so it must
 * be called after loading.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RalvoLio.Data;
using RalvoLio.Helpers;
using SubSonic;
using System.Text;

namespace RalvoLio.Admin.Pages
{
    public class List : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the number of rows bound in Page_Load. UpDownControlMarkup uses it to find the
        /// last row.
        /// </summary>
        int _pageCount = 0;
        string _pageId = String.Empty;

        protected override void OnInit(EventArgs e)
        {
            if (!String.IsNullOrEmpty(Request.QueryString["page_id"]))
            {
                _pageId = Request.QueryString["page_id"];
            }

            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ContentPage parentPage = ContentPage.FetchByID(_pageId);
            
            // When no parent page is found, only a system administrator passes this check.
            if (SecurityHelpers.IsSystemAdministrator(Session) ||
                (parentPage != null && SecurityHelpers.IsAreaAdministrator(Session, parentPage.AreaId.Value)))
            {
                if (this.Page.IsPostBack)
                {
                    // pagePositions holds page ids in their new order. For "12,5,9", page 12 gets
                    // position 1, page 5 gets 2 and page 9 gets 3.
                    string[] pageIds = pagePositions.Value.Split(',');

                    List<SubSonic.SqlQuery> queries = new List<SubSonic.SqlQuery>();
                    for (int i = 0; i < pageIds.Length; i++)
                    {
                        int newPosition = i + 1;
                        SubSonic.SqlQuery q = DB.Update<ContentPage>()
                            .Set(ContentPage.PositionColumn).EqualTo(newPosition)
                            .Where(ContentPage.IdColumn.ToString()).IsEqualTo(pageIds[i]);
                        queries.Add(q);
                    }
                    // All position updates run in one transaction.
                    SubSonic.SqlQuery.ExecuteTransaction(queries);
                }

                DataTable pagesList = new DataTable();
                // Rows with IsDeleted equal to 1 are left out, and the rest are sorted by
                // position.
                using (IDataReader rdr = DB.Select().From(Tables.ContentPage)
                    .Where(ContentPage.ParentIdColumn).IsEqualTo(_pageId)
                    .And(ContentPage.IsDeletedColumn.ToString()).IsNotEqualTo(1)
                    .OrderAsc(ContentPage.PositionColumn.ToString()).ExecuteReader())
                {
                    pagesList.Load(rdr);
                }

                _pageCount = pagesList.Rows.Count;

                rptPagesList.DataSource = pagesList;
                rptPagesList.DataBind();
            }
            else
            {
                pnlSecurityError.Visible = true;
                pnlPageContent.Visible = false;
            }
        }

        public string GetWebRoot()
        {
            return UrlHelpers.GetWebRoot(Request);
        }

        public string UpDownControlMarkup(int itemIndex, object pageId)
        {
            StringBuilder sb = new StringBuilder();
            // The first row (index 0) gets two 22px spacers in place of the top and up icons,
            // which keeps the columns aligned.
            if (itemIndex > 0)
            {
                sb.Append(String.Format("<img class=\"list_up_down_icon\" alt=\"Move area to top\" src=\"{0}/Images/arrow_top.gif\" onclick=\"MovePage('{1}', 'Top')\" />", UrlHelpers.GetWebRoot(Request), pageId));
                sb.Append(String.Format("<img class=\"list_up_down_icon\" alt=\"Move area up\" src=\"{0}/Images/arrow_up.gif\" onclick=\"MovePage('{1}', 'Up')\" />", UrlHelpers.GetWebRoot(Request), pageId));
            }
            else
            {
                sb.Append("<span style=\"margin-left: 22px;\"></span>");
                sb.Append("<span style=\"margin-left: 22px;\"></span>");
            }

            // The last row gets spacers instead of the down and bottom icons. With 3 rows, index 2
            // fails 2 < 2, so it shows only top and up.
            if (itemIndex < _pageCount - 1)
            {
                sb.Append(String.Format("<img class=\"list_up_down_icon\" alt=\"Move area down\" src=\"{0}/Images/arrow_down.gif\" onclick=\"MovePage('{1}', 'Down')\" />", UrlHelpers.GetWebRoot(Request), pageId));
                sb.Append(String.Format("<img class=\"list_up_down_icon\" alt=\"Move area to bottom\" src=\"{0}/Images/arrow_bottom.gif\" onclick=\"MovePage('{1}', 'Bottom')\" />", UrlHelpers.GetWebRoot(Request), pageId));
            }
            else
            {
                sb.Append("<span style=\"margin-left: 22px;\"></span>");
                sb.Append("<span style=\"margin-left: 22px;\"></span>");
            }

            return sb.ToString();
        }
        
        #region Web Form Designer generated code
        protected Panel pnlSecurityError;
        protected Panel pnlPageContent;
        
        protected HiddenField pagePositions;
        protected Repeater rptPagesList;
        #endregion
    }
}
