/*
 * Builds the left navigation menu as one HTML string in a literal, and only on the first,
 * non-postback load. The query string picks the case. Without a known page, the flat top-level
 * list is used. With one, the requested page is expanded with its children, and the tree is
 * rebuilt upward through each ancestor's siblings until it reaches its top-level page. That page
 * then takes its entry in the top-level list. Entries are sorted by position and rendered by
 * LeftMenuItem, with action menus decided per top-level entry from the session's administrator
 * rights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RalvoLio.Data;

namespace RalvoLio.Controls
{
    public partial class LeftMenu : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The menu is built only on the first request; postbacks append nothing to the
            // literal.
            if (!Page.IsPostBack)
            {
                int pageId = -1;
                // page_id wins when both keys are present. A parent_id alone makes that parent
                // page the expanded and highlighted one, since it is passed on as the current page
                // id.
                if (!String.IsNullOrEmpty(Request.QueryString["page_id"]))
                {
                    // A value that fails to parse leaves pageId at 0 rather than -1, which matches
                    // no page.
                    int.TryParse(Request.QueryString["page_id"], out pageId);
                }
                else if (!String.IsNullOrEmpty(Request.QueryString["parent_id"]))
                {
                    int.TryParse(Request.QueryString["parent_id"], out pageId);
                }
               
                LoadMenuItems(pageId);
            }
        }

        private void LoadMenuItems(int pageId)
        {
            // -1 means no page was requested, so only the top-level area pages are listed, with
            // none expanded; so are they for a page id that matches no page.
            if (pageId == -1 || ContentPage.FetchByID(pageId) == null)
            {
                // Only Id, AreaId and ParentId come from the page row. Title and Position are
                // selected from the joined Area row, so top-level entries show and sort by the
                // area's title and position. Pages flagged as deleted are left out.
                ContentPageCollection topLevelPages = DB.Select(ContentPage.IdColumn.QualifiedName,
                    ContentPage.AreaIdColumn.QualifiedName, ContentPage.ParentIdColumn.QualifiedName,
                    Area.TitleColumn.QualifiedName, Area.PositionColumn.QualifiedName)
                    .From(Area.Schema)
                    .InnerJoin(ContentPage.AreaIdColumn, Area.IdColumn)
                    .Where(ContentPage.ParentIdColumn.ToString()).IsNull()
                    .And(ContentPage.IsDeletedColumn.ToString()).IsNotEqualTo(1)
                    .ExecuteAsCollection<ContentPageCollection>();

                List<LeftMenuItem> menuItems = new List<LeftMenuItem>();
                foreach (ContentPage page in topLevelPages)
                {
                    menuItems.Add(MenuItemFromPage(page));
                }
                // Sorting goes through LeftMenuItem.CompareTo, so entries are ordered by ascending
                // position; List.Sort is not stable, so equal positions keep no fixed order.
                menuItems.Sort();

                foreach (LeftMenuItem item in menuItems)
                {
                    bool showActionMenu = false;
                    if (Helpers.SecurityHelpers.IsLoggedInUser(Session))
                    {

                        // Rights are checked per top-level entry, and ToHtml passes the same flag
                        // to every nested item, so an administrator of an area gets the action
                        // menu on all of its pages.
                        if (Helpers.SecurityHelpers.IsSystemAdministrator(Session) ||
                            Helpers.SecurityHelpers.IsAreaAdministrator(Session, item.AreaId))
                        {
                            showActionMenu = true;
                        }
                    }
                    ltrMenuItems.Text += item.ToHtml(pageId, showActionMenu);
                }
            }
            else
            {
                ContentPage currentPage = ContentPage.FetchByID(pageId);
                int? parentPageId = currentPage.ParentId;

                LeftMenuItem currentMenuItem = MenuItemFromPage(currentPage);
                // Direct children of the requested page that are not flagged as deleted become its
                // nested items.
                ContentPageCollection children = DB.Select().From(Tables.ContentPage)
                    .Where(ContentPage.ParentIdColumn.QualifiedName).IsEqualTo(currentPage.Id)
                    .And(ContentPage.IsDeletedColumn.QualifiedName).IsNotEqualTo(1)
                    .ExecuteAsCollection<ContentPageCollection>();

                foreach (ContentPage page in children)
                {
                    currentMenuItem.ChildItems.Add(MenuItemFromPage(page));
                }

                // Walks up one level per pass, replacing the sibling entry that matches the page
                // just handled (kept in temp) with the subtree built so far. Example: page 7 under
                // 4 under top-level page 1. The first pass makes item 4 hold its children with 7
                // expanded, and the second makes item 1 hold item 4. Page 1 has a null ParentId,
                // so the loop ends with currentPage as page 1.
                while (parentPageId.HasValue)
                {
                    ContentPageCollection parentPages = DB.Select().From(Tables.ContentPage)
                        .Where(ContentPage.ParentIdColumn.QualifiedName).IsEqualTo(parentPageId)
                        .And(ContentPage.IsDeletedColumn.QualifiedName).IsNotEqualTo(1)
                        .ExecuteAsCollection<ContentPageCollection>();

                    ContentPage temp = currentPage;

                    currentPage = ContentPage.FetchByID(parentPageId);
                    parentPageId = currentPage.ParentId;
                    LeftMenuItem parentMenuItem = MenuItemFromPage(currentPage);
                    foreach (ContentPage page in parentPages)
                    {
                        if (page.Id == temp.Id)
                        {
                            parentMenuItem.ChildItems.Add(currentMenuItem);
                        }
                        else
                        {
                            parentMenuItem.ChildItems.Add(MenuItemFromPage(page));
                        }
                    }
                    currentMenuItem = parentMenuItem;
                }

                ContentPageCollection topLevelPages = DB.Select(ContentPage.IdColumn.QualifiedName,
                    ContentPage.AreaIdColumn.QualifiedName, ContentPage.ParentIdColumn.QualifiedName,
                    Area.TitleColumn.QualifiedName, Area.PositionColumn.QualifiedName)
                    .From(Area.Schema)
                    .InnerJoin(ContentPage.AreaIdColumn, Area.IdColumn)
                    .Where(ContentPage.ParentIdColumn.ToString()).IsNull()
                    .And(ContentPage.IsDeletedColumn.ToString()).IsNotEqualTo(1)
                    .ExecuteAsCollection<ContentPageCollection>();

                List<LeftMenuItem> menuItems = new List<LeftMenuItem>();
                foreach (ContentPage page in topLevelPages)
                {
                    // The top-level entry of the requested page is swapped for the built tree. Its
                    // Position is replaced by the area's position from this query, because the
                    // tree's root was built from a full page row and would otherwise sort by the
                    // page's own position.
                    if (page.Id == currentPage.Id)
                    {
                        currentMenuItem.Position = page.Position;
                        menuItems.Add(currentMenuItem);
                    }
                    else
                    {
                        menuItems.Add(MenuItemFromPage(page));
                    }
                }

                menuItems.Sort();

                foreach (LeftMenuItem item in menuItems)
                {
                    bool showActionMenu = false;
                    if (Helpers.SecurityHelpers.IsLoggedInUser(Session))
                    {
                        if (Helpers.SecurityHelpers.IsSystemAdministrator(Session) ||
                            Helpers.SecurityHelpers.IsAreaAdministrator(Session, item.AreaId))
                        {
                            showActionMenu = true;
                        }
                    }
                    ltrMenuItems.Text += item.ToHtml(pageId, showActionMenu);
                }
            }
        }

        private LeftMenuItem MenuItemFromPage(ContentPage page)
        {
            LeftMenuItem menuItem = new LeftMenuItem();
            menuItem.Title = page.Title;
            menuItem.PageId = page.Id;
            menuItem.AreaId = page.AreaId;
            menuItem.Position = page.Position;
            // Only pages without a parent are marked as areas, which ToHtml renders with the
            // area_item class.
            if (!page.ParentId.HasValue)
            {
                menuItem.IsArea = true;
            }
            return menuItem;
        }

        public string GetWebRoot()
        {
            return Helpers.UrlHelpers.GetWebRoot(Request);
        }
    }
}
