/*
 * Tests the site's user-facing jobs end to end. Each test drives a Site through Get, Post and
 * LogIn calls, then checks the resulting Url, Html, menu page ids or list item ids. xUnit builds a
 * new JobTests for every test, so the constructor's ResetDatabase call runs before each one and
 * every test can assume the pages, areas and logins (admin, areaadmin, user) that the reset
 * leaves. Posts come after a Get of the form they submit. Values turns a flat list of alternating
 * field names and values into the dictionary a post sends.
 */
using System.Collections.Generic;
using Xunit;

namespace RalvoLio.Tests
{
    /// <summary>One test a job of ../shared/jobs.md, driven through the pages.</summary>
    public class JobTests
    {
        /// <summary>
        /// A fresh Site for each test, since xUnit makes a new instance per test; J07 and J14
        /// create extra Sites so that two logins can be active at once.
        /// </summary>
        private readonly Site site = new Site();

        public JobTests()
        {
            Site.ResetDatabase();
        }

        /// <summary>
        /// Reads pairs two at a time: Values("a", "1", "b", "2") gives {a: 1, b: 2} and Values()
        /// gives an empty form. An odd count throws at pairs[i + 1], and a repeated name keeps its
        /// last value.
        /// </summary>
        private static Dictionary<string, string> Values(params string[] pairs)
        {
            var values = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2)
                values[pairs[i]] = pairs[i + 1];
            return values;
        }

        [Fact]
        public void J01_ViewPage_ShowsTheDefaultPageInItsLayout()
        {
            // An anonymous visitor sees the page's header graphic, footer, body and search box,
            // but no edit link.
            site.Get("/Default.aspx");
            Assert.Contains("<h1>Home</h1>", site.Html);
            Assert.Contains("src=\"/Images/home_graphic.jpg\"", site.Html);
            Assert.Contains("<p>Home area footer</p>", site.Html);
            Assert.Contains("<p>Welcome to the home page.</p>", site.Html);
            Assert.Contains("tbSearchText", site.Html);
            Assert.DoesNotContain("Edit this page", site.Html);

            // Page 4 shows both of its sections on the one page.
            site.Get("/Default.aspx?page_id=4");
            Assert.Contains("<p>The new office opens in spring.</p>", site.Html);
            Assert.Contains("<p>Contact the office team.</p>", site.Html);
        }

        [Fact]
        public void J02_LeftMenu_ExpandsTheCurrentBranchInPositionOrder()
        {
            // The order 1, 3, 4, 6, 5 places page 6 inside page 4's branch, ahead of page 4's
            // sibling 5.
            site.Get("/Default.aspx?page_id=6");
            Assert.Equal(new[] { "1", "3", "4", "6", "5" }, site.MenuPageIds());
            Assert.Contains("<a id=\"current\" href=\"/Default.aspx?page_id=6\">", site.Html);
            Assert.DoesNotContain("action_menu_button", site.Html);

            // areaadmin gets the action menu on page 3 of its own area, but not on page 1.
            site.LogIn("areaadmin", "areaadmin-pass");
            site.Get("/Default.aspx?page_id=6");
            Assert.Contains("<input type=\"hidden\" value=\"3\" /><img class=\"action_menu_button\"", site.Html);
            Assert.DoesNotContain("<input type=\"hidden\" value=\"1\" />", site.Html);
        }

        [Fact]
        public void J03_Search_GivesOneResultPerPage()
        {
            site.Get("/Default.aspx");
            // Page 4 holds "office" in both of its sections, yet Assert.Single expects one result,
            // and the summary joins the section texts with a space and drops their tags.
            site.Post(Values("tbSearchText", "office"), "btnExecuteSearch");
            Assert.EndsWith("/SearchResults.aspx?search_text=office", site.Url);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(site.Html, "class=\"search_result\""));
            Assert.Contains("<a href=\"/Default.aspx?page_id=4\">Latest news</a>", site.Html);
            Assert.Contains("<p>The new office opens in spring. Contact the office team.</p>", site.Html);
        }

        [Fact]
        public void J04_LogInAndOut()
        {
            // After login, both the login page and the login redirect lead to the area list; after
            // logout, the login page stays put.
            site.LogIn("admin", "admin-pass");
            Assert.EndsWith("/Admin/Areas/List.aspx", site.Url);
            site.Get("/Admin/Login.aspx");
            Assert.EndsWith("/Admin/Areas/List.aspx", site.Url);
            site.Get("/Admin/Logout.aspx");
            Assert.EndsWith("/Default.aspx", site.Url);
            site.Get("/Admin/Login.aspx");
            Assert.EndsWith("/Admin/Login.aspx", site.Url);
        }

        [Fact]
        public void J05_EditPage_SavesPageSectionsAndLayout()
        {
            site.LogIn("areaadmin", "areaadmin-pass");
            site.Get("/Default.aspx?page_mode=Edit&page_id=5");
            // The edit box shows the stored HTML escaped; replacing &gt; lets the check pass
            // whether or not '>' is escaped.
            Assert.Contains("&lt;p>Older news.&lt;/p>", site.Html.Replace("&gt;", ">"));
            // Setting __EVENTTARGET to the dropdown's name imitates the ASP.NET WebForms postback
            // made when the layout changes; this post comes before the save so that the TwoColumn
            // layout's tbColumnTwo field exists.
            site.Post(Values("__EVENTTARGET", site.Name("ddlPageLayout"), "ddlPageLayout", "TwoColumn.ascx"));
            site.Post(Values("tbTitle", "Old news", "tbHeaderGraphicEdit", "<img src=\"/Images/old.jpg\" />",
                "tbFooterEdit", "<p>Old footer</p>", "tbColumnTwo", "<p>Second column</p>"), "btnSavePage");

            Assert.EndsWith("/Default.aspx?page_id=5", site.Url);
            Assert.Contains("<h1>Old news</h1>", site.Html);
            Assert.Contains("src=\"/Images/old.jpg\"", site.Html);
            Assert.Contains("<p>Old footer</p>", site.Html);
            // The column-one text was not posted, so it has to survive from before the save.
            Assert.Contains("<p>Older news.</p>", site.Html);
            Assert.Contains("<p>Second column</p>", site.Html);
        }

        [Fact]
        public void J06_AddPage_CreatesALastChildWithItsSections()
        {
            site.LogIn("admin", "admin-pass");
            // A new page under parent 3 gets id 7, the next one after the six existing pages.
            site.Get("/Default.aspx?page_mode=Add&parent_id=3");
            site.Post(Values("tbTitle", "Press", "tbColumnOne", "<p>Press releases</p>"), "btnSavePage");

            Assert.Matches("/Default.aspx\\?page_id=7$", site.Url);
            Assert.Contains("<h1>Press</h1>", site.Html);
            Assert.Contains("<p>Press releases</p>", site.Html);
            // Page 7 comes last among page 3's children. Page 6 is not listed because page 4's
            // branch is not the current one.
            Assert.Equal(new[] { "1", "3", "4", "5", "7" }, site.MenuPageIds());
        }

        [Fact]
        public void J07_Areas_ListAndSaveTheirOrder()
        {
            // A plain user's reorder post must not take effect: areaadmin then lists only its own
            // area 2, and admin still sees the order 1, 2.
            var user = new Site();
            user.LogIn("user", "user-pass");
            user.Post(Values("areaPositions", "2,1"));
            var areaAdmin = new Site();
            areaAdmin.LogIn("areaadmin", "areaadmin-pass");
            Assert.Equal(new[] { "2" }, areaAdmin.ListItemIds());
            site.LogIn("admin", "admin-pass");
            Assert.Equal(new[] { "1", "2" }, site.ListItemIds());
            site.Post(Values("areaPositions", "2,1"));
            Assert.Equal(new[] { "2", "1" }, site.ListItemIds());
            site.Get("/Default.aspx");
            // After admin reorders the areas to 2, 1, the top menu lists area 2's top page 3
            // before area 1's page 1.
            Assert.Equal(new[] { "3", "1" }, site.MenuPageIds());
        }

        [Fact]
        public void J08_AddArea_WithItsTopPageAndAdministrators()
        {
            site.LogIn("admin", "admin-pass");
            site.Get("/Admin/Areas/Add.aspx");
            // The administrator is granted before the area is added, and the grant has to carry
            // over to the new area 3, whose top page gets id 7.
            site.Post(Values("lbPeople", "3"), "btnGrant");
            site.Post(Values("tbTitle", "Products"), "btnAddArea");

            Assert.EndsWith("/Admin/Areas/List.aspx", site.Url);
            Assert.Contains("<a href=\"/Default.aspx?page_id=7\">Products</a>", site.Html);
            site.Get("/Admin/Areas/Edit.aspx?area_id=3");
            Assert.Matches("lbAdministrators\"[^>]*>\\s*<option value=\"3\">Plain User</option>\\s*</select>", site.Html);
        }

        [Fact]
        public void J09_EditArea_SavesTitleAndAdministrators()
        {
            site.LogIn("areaadmin", "areaadmin-pass");
            site.Get("/Admin/Areas/Edit.aspx?area_id=2");
            // areaadmin (user 2) adds user 3, and the check expects both as administrators
            // afterwards.
            site.Post(Values("lbPeople", "3"), "btnGrant");
            site.Post(Values("tbTitle", "Company news"), "btnSave");

            Assert.EndsWith("/Admin/Areas/List.aspx", site.Url);
            site.Get("/Admin/Areas/Edit.aspx?area_id=2");
            Assert.Contains("value=\"Company news\"", site.Html);
            Assert.Matches("lbAdministrators\"[^>]*>\\s*<option value=\"2\">Area Administrator</option>\\s*<option value=\"3\">Plain User</option>", site.Html);
        }

        [Fact]
        public void J10_DeleteArea_YesDeletesNoKeeps()
        {
            site.LogIn("admin", "admin-pass");
            site.Get("/Admin/Areas/Delete.aspx?area_id=2");
            Assert.Contains(">News</span>", site.Html);
            // No must leave both areas listed; only Yes removes area 2.
            site.Post(Values(), "btnNo");
            Assert.Equal(new[] { "1", "2" }, site.ListItemIds());
            site.Get("/Admin/Areas/Delete.aspx?area_id=2");
            site.Post(Values(), "btnYes");
            Assert.EndsWith("/Admin/Areas/List.aspx", site.Url);
            Assert.Equal(new[] { "1" }, site.ListItemIds());
        }

        [Fact]
        public void J11_SubPages_ListAndSaveTheirOrder()
        {
            site.LogIn("areaadmin", "areaadmin-pass");
            site.Get("/Admin/Pages/List.aspx?page_id=3");
            Assert.Equal(new[] { "4", "5" }, site.ListItemIds());
            // The new order must show both in the list and in the menu for page 3.
            site.Post(Values("pagePositions", "5,4"));
            Assert.Equal(new[] { "5", "4" }, site.ListItemIds());
            site.Get("/Default.aspx?page_id=3");
            Assert.Equal(new[] { "1", "3", "5", "4" }, site.MenuPageIds());
        }

        [Fact]
        public void J12_DeletePage_FlagsItDeletedAndLeavesTheMenu()
        {
            site.LogIn("areaadmin", "areaadmin-pass");
            site.Get("/Admin/Pages/DeletePage.aspx?page_id=5");
            Assert.Contains("Delete the page Archive?", site.Html);
            // The delete redirects to parent page 3, and the page leaves both the menu and the
            // search results, since "Older" occurs only on page 5.
            site.Post(Values(), "btnDelete");

            Assert.EndsWith("/Default.aspx?page_id=3", site.Url);
            Assert.Equal(new[] { "1", "3", "4" }, site.MenuPageIds());
            site.Get("/SearchResults.aspx?search_text=Older");
            Assert.Contains("No page matches the search.", site.Html);
        }

        [Fact]
        public void J13_DuplicatePage_OpensTheCopyInEditMode()
        {
            site.LogIn("admin", "admin-pass");
            site.Get("/Admin/Pages/DuplicatePage.aspx?page_id=4");

            // The copy gets id 7 and opens in edit mode, with "Copy of " before the title and the
            // original's sections.
            Assert.Matches("/Default.aspx\\?page_id=7&page_mode=Edit$", site.Url);
            Assert.Contains("value=\"Copy of Latest news\"", site.Html);
            Assert.Contains("&lt;p>Contact the office team.&lt;/p>", site.Html.Replace("&gt;", ">"));
        }

        [Fact]
        public void J14_MovePage_ReparentsItAndItsSubtree()
        {
            site.LogIn("admin", "admin-pass");
            site.Get("/Admin/Pages/Move.aspx?page_id=4");
            Assert.Contains("<a class=\"expand_link\" href=\"#\">Home</a>", site.Html);
            // When moving page 4, page 5 is offered as a target but no link uses parent_id=4, so a
            // page is not offered as its own parent.
            site.Get("/Admin/Pages/_MoveHierarchyItems.aspx?parent_id=3&page_id=4");
            Assert.Contains("page_id=4&parent_id=5", site.Html);
            Assert.DoesNotContain("parent_id=4\"", site.Html);

            site.Get("/Admin/Pages/Move.aspx?page_id=4&parent_id=2");
            Assert.EndsWith("/Default.aspx?page_id=4", site.Url);
            // Moving page 4 under page 2 of area 1 brings child 6 with it. As a result, areaadmin,
            // who holds area 2, loses its edit rights on page 6.
            Assert.Equal(new[] { "1", "2", "4", "6", "3" }, site.MenuPageIds());
            var areaAdmin = new Site();
            areaAdmin.LogIn("areaadmin", "areaadmin-pass");
            Assert.Contains("You do not have the rights", areaAdmin.Get("/Default.aspx?page_mode=Edit&page_id=6"));
        }

        [Fact]
        public void J15_Users_AddListAndDelete()
        {
            site.LogIn("admin", "admin-pass");
            site.Get("/Admin/Users/Add.aspx");
            // A second user with an existing login is refused, and the form stays on the page.
            site.Post(Values("tbLogin", "admin", "tbDisplayName", "Second admin"), "btnAdd");
            Assert.Contains("This login already exists.", site.Html);
            site.Post(Values("tbLogin", "editor", "tbDisplayName", "Editor"), "btnAdd");
            Assert.EndsWith("/Admin/Users/List.aspx", site.Url);
            Assert.Contains("<td>editor</td>", site.Html);

            site.Get("/Admin/Users/Delete.aspx?user_id=2");
            Assert.Contains("Delete the user areaadmin?", site.Html);
            site.Post(Values(), "btnYes");
            Assert.EndsWith("/Admin/Users/List.aspx", site.Url);
            Assert.DoesNotContain("<td>areaadmin</td>", site.Html);
            // Once user 2 is deleted, its login must fail.
            Assert.Contains("Invalid login or password.", new Site().LogIn("areaadmin", "areaadmin-pass"));
        }

        [Fact]
        public void J16_DataLayer_UserControllerBindsTheUserList()
        {
            site.Get("/Admin/Users/List.aspx");
            // Removing "\r" lets the '.' and '\s*' in the pattern span the one line break between
            // the admin row and its user_id=1 link.
            Assert.Matches("<td>admin</td><td>System Administrator</td>.*\\s*.*user_id=1\"", site.Html.Replace("\r", ""));
            Assert.Contains("<td>user</td><td>Plain User</td>", site.Html);
            Assert.Contains("Delete.aspx?user_id=3", site.Html);
        }
    }
}
