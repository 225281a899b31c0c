/*
 * Lists the areas a user may manage, each with the id of its top-level page, and stores a new
 * order for them. On a postback the hidden field areaPositions holds area ids in their new order.
 * Each permitted id is written back with its one-based position in one transaction, and this
 * happens before the list is read, so the repeater already shows the new order. System
 * administrators see and reorder every area that has a root page; other users see only areas
 * linked to them through AreaAdministrator.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Text;

using SubSonic;

using RalvoLio.Data;

using RalvoLio.Helpers;

namespace RalvoLio.Admin.Areas
{
    /// <summary>
    /// List of areas
    /// </summary>
    public partial class List : System.Web.UI.Page
    {
        #region Private Members

        /// <summary>
        /// Row count of the bound list. It stays zero until Page_Load sets it, and while it is zero
        /// UpDownControlMarkup gives every item spacers instead of down buttons.
        /// </summary>
        private int _areaCount = 0;

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            string[] newAreaPositions;

            //
            // If this is a post back
            if (this.Page.IsPostBack)
            {
                // The field lists area ids in display order; e.g. "7,3,9" gives area 7 position 1,
                // area 3 position 2 and area 9 position 3.
                newAreaPositions = areaPositions.Value.Split(',');

                //
                // Run the queries
                List<SqlQuery> updateQueries = new List<SqlQuery>();
                for (int i = 0; i < newAreaPositions.Length; i++)
                {
                    //
                    // Only the areas that the user may administer are moved
                    int areaId;
                    // A system administrator's entries are used as given, without parsing. Anyone
                    // else's entry must parse as an int and name an area they administer. A
                    // skipped entry still uses up its index, so later areas keep positions counted
                    // over the full list.
                    if (SecurityHelpers.IsSystemAdministrator(Session) || (int.TryParse(newAreaPositions[i], out areaId) && SecurityHelpers.IsAreaAdministrator(Session, areaId)))
                    {
                        SqlQuery query = DB.Update<Area>().Set(Area.PositionColumn).EqualTo(i + 1).Where(Area.IdColumn.ToString()).IsEqualTo(newAreaPositions[i]);
                        updateQueries.Add(query);
                    }
                }
                // Either the whole new order is stored or none of it.
                SqlQuery.ExecuteTransaction(updateQueries);
            }

            DataTable areaList = new DataTable();

            //
            // System administrators see everything
            if (SecurityHelpers.IsSystemAdministrator(Session))
            {
                // The inner join with ContentPage, limited to rows with no parent id, supplies
                // each area's root page as PageId. An area without such a page is left out.
                using (IDataReader areaReader = DB.Select(
                        Area.IdColumn.ToString(),
                        Area.TitleColumn.ToString(),
                        Area.PositionColumn.QualifiedName.ToString(),
                        ContentPage.IdColumn.QualifiedName.ToString() + " AS PageId"
                    )
                    .From(Tables.Area)
                    .InnerJoin(ContentPage.AreaIdColumn, Area.IdColumn)
                    .Where(ContentPage.ParentIdColumn.ToString()).IsNull()
                    .OrderAsc(Area.PositionColumn.QualifiedName.ToString())
                    .ExecuteReader())
                {
                    areaList.Load(areaReader);
                }
            }
            else
            {
                // This is the same query, also joined to AreaAdministrator on the logged-in user's
                // id. GetLoggedInUserId must return a value here, since .Value on an empty
                // nullable throws.
                using (IDataReader areaReader = DB.Select(
                        Area.IdColumn.ToString(),
                        Area.TitleColumn.ToString(),
                        Area.PositionColumn.QualifiedName.ToString(),
                        ContentPage.IdColumn.QualifiedName.ToString() + " AS PageId"
                    )
                    .From(Tables.Area)
                    .InnerJoin(ContentPage.AreaIdColumn, Area.IdColumn)
                    .InnerJoin(AreaAdministrator.AreaIdColumn, Area.IdColumn)
                    .Where(AreaAdministrator.UserIdColumn.ToString())
                    .IsEqualTo(SecurityHelpers.GetLoggedInUserId(Session).Value)
                    .And(ContentPage.ParentIdColumn.ToString()).IsNull()
                    .OrderAsc(Area.PositionColumn.QualifiedName.ToString())
                    .ExecuteReader())
                {
                    areaList.Load(areaReader);
                }
            }

            // This is set before DataBind so that UpDownControlMarkup, if it is called during
            // binding, sees the final count.
            _areaCount = areaList.Rows.Count;

            rptAreasList.DataSource = areaList;
            rptAreasList.DataBind();
        }

        #endregion

        #region Public Methods

        public string GetWebRoot()
        {
            return UrlHelpers.GetWebRoot(Request);
        }

        /// <summary>
        /// Builds four move icons for a row. The first item gets 22-pixel spacers in place of top
        /// and up, and the last item gets them in place of down and bottom. With three areas, index
        /// 0 gets spacers then down and bottom, index 1 gets all four, and index 2 gets top and up
        /// then spacers. A single area gets only spacers. Each onclick passes the area id and a
        /// direction word to MoveArea.
        /// </summary>
        public string UpDownControlMarkup(int itemIndex, object areaId)
        {
            StringBuilder returnMarkup = new StringBuilder();

            //
            // If we can go up
            if (itemIndex > 0)
            {
                returnMarkup.Append(string.Format("<img class=\"list_up_down_icon\" alt=\"Move area to top\" src=\"{0}/Images/arrow_top.gif\" onclick=\"MoveArea('{1}', 'Top')\" />", UrlHelpers.GetWebRoot(Request), areaId));
                returnMarkup.Append(string.Format("<img class=\"list_up_down_icon\" alt=\"Move area up\" src=\"{0}/Images/arrow_up.gif\" onclick=\"MoveArea('{1}', 'Up')\" />", UrlHelpers.GetWebRoot(Request), areaId));
            }
            else
            {
                returnMarkup.Append("<span style=\"margin-left: 22px;\"></span>");
                returnMarkup.Append("<span style=\"margin-left: 22px;\"></span>");
            }

            //
            // If we can go down
            if (itemIndex < _areaCount - 1)
            {
                returnMarkup.Append(string.Format("<img class=\"list_up_down_icon\" alt=\"Move area down\" src=\"{0}/Images/arrow_down.gif\" onclick=\"MoveArea('{1}', 'Down')\" />", UrlHelpers.GetWebRoot(Request), areaId));
                returnMarkup.Append(string.Format("<img class=\"list_up_down_icon\" alt=\"Move area to bottom\" src=\"{0}/Images/arrow_bottom.gif\" onclick=\"MoveArea('{1}', 'Bottom')\" />", UrlHelpers.GetWebRoot(Request), areaId));
            }
            else
            {
                returnMarkup.Append("<span style=\"margin-left: 22px;\"></span>");
                returnMarkup.Append("<span style=\"margin-left: 22px;\"></span>");
            }

            return returnMarkup.ToString();
        }

        #endregion
    }
}
