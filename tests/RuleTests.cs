/*
 * Checks the rules that the jobs depend on. These are which logins may edit, add, delete or move,
 * how header graphic and footer fall back, how search results are summarised and release their
 * connections, what deleting a page with children does, and how the login form refuses bad input.
 * xUnit makes a new instance per test, so ResetDatabase runs before each one. LoggedIn gives every
 * actor its own Site, signed in with the password formed as login + "-pass".
 */
using System.Collections.Generic;
using Xunit;

namespace RalvoLio.Tests
{
    /// <summary>The rules that the jobs rest on: rights, fallbacks, search summaries and connections, subtree
    /// deletes and login refusals.</summary>
    public class RuleTests
    {
        /// <summary>
        /// The text that each refused request is expected to contain.
        /// </summary>
        private const string SecurityError = "You do not have the rights";

        public RuleTests()
        {
            Site.ResetDatabase();
        }

        /// <summary>
        /// LoggedIn("admin") signs in as admin with the password "admin-pass".
        /// </summary>
        private static Site LoggedIn(string login)
        {
            var site = new Site();
            site.LogIn(login, login + "-pass");
            return site;
        }

        [Fact]
        public void EditRights_AnonymousAndOtherAreasAreRefused()
        {
            Assert.Contains(SecurityError, new Site().Get("/Default.aspx?page_mode=Edit&page_id=4"));
            Assert.Contains(SecurityError, new Site().Get("/Default.aspx?page_mode=Add&parent_id=4"));
            new Site().Get("/Default.aspx?page_mode=Add");
            Site areaAdmin = LoggedIn("areaadmin");
            Assert.Contains(SecurityError, areaAdmin.Get("/Default.aspx?page_mode=Edit&page_id=1"));
            Assert.DoesNotContain(SecurityError, areaAdmin.Get("/Default.aspx?page_mode=Edit&page_id=4"));
            Assert.Contains(SecurityError, LoggedIn("user").Get("/Default.aspx?page_mode=Edit&page_id=4"));
            Site admin = LoggedIn("admin");
            Assert.DoesNotContain(SecurityError, admin.Get("/Default.aspx?page_mode=Edit&page_id=1"));
            Assert.Contains("Edit this page", admin.Get("/Default.aspx?page_id=1"));
        }

        [Fact]
        public void DeleteRights_AnonymousAndOtherAreasAreRefused()
        {
            Assert.Contains(SecurityError, new Site().Get("/Admin/Pages/DeletePage.aspx?page_id=5"));
            Site areaAdmin = LoggedIn("areaadmin");
            Assert.Contains(SecurityError, areaAdmin.Get("/Admin/Pages/DeletePage.aspx?page_id=2"));
            Assert.Contains(SecurityError, areaAdmin.Get("/Admin/Areas/Delete.aspx?area_id=1"));
            Assert.DoesNotContain(SecurityError, areaAdmin.Get("/Admin/Areas/Delete.aspx?area_id=2"));
            Assert.Contains(SecurityError, areaAdmin.Get("/Admin/Pages/Move.aspx?page_id=4&parent_id=1"));
            // For areaadmin, the refusal shows only once the add is posted, not on the form's Get.
            areaAdmin.Get("/Admin/Users/Add.aspx");
            areaAdmin.Post(new Dictionary<string, string> { { "tbLogin", "x" }, { "tbDisplayName", "x" } }, "btnAdd");
            Assert.Contains(SecurityError, areaAdmin.Html);
            Assert.DoesNotContain(SecurityError, LoggedIn("admin").Get("/Admin/Pages/DeletePage.aspx?page_id=2"));
        }

        [Fact]
        public void HeaderGraphicAndFooter_FallBackToTheAreaTopPageThenTheDefaults()
        {
            Site site = LoggedIn("admin");
            site.Get("/Default.aspx?page_mode=Edit&page_id=2");
            // Saving page 2 with no header or footer fields makes it fall back to area 1's top
            // page values, home_graphic.jpg and the Home area footer.
            site.Post(new Dictionary<string, string>(), "btnSavePage");
            Assert.EndsWith("/Default.aspx?page_id=2", site.Url);
            Assert.Contains("src=\"/Images/home_graphic.jpg\"", site.Html);
            Assert.Contains("<p>Home area footer</p>", site.Html);
            // Page 4 has no value of its own and none from its area's top page, so the default
            // graphic and footer appear.
            site.Get("/Default.aspx?page_id=4");
            Assert.Contains("src=\"/Images/topgraphic_home.jpg\"", site.Html);
            Assert.Contains("<p class=\"default_footer\">", site.Html);
            site.Get("/Images/home_graphic.jpg");
            site.Get("/Images/topgraphic_home.jpg");
        }

        [Fact]
        public void Searches_GiveBackTheirDatabaseConnections()
        {
            var site = new Site();
            // 110 is more searches than MySqlConnector's default pool of 100 connections, so
            // searches that kept their connections would fail before the loop ends.
            for (int i = 0; i < 110; i++)
                Assert.Contains("Latest news", site.Get("/SearchResults.aspx?search_text=news"));
            site.Get("/Default.aspx");
        }

        [Fact]
        public void SearchSummary_StripsTagsAndCutsLongTextAtAWord()
        {
            Site admin = LoggedIn("admin");
            admin.Get("/Default.aspx?page_mode=Edit&page_id=5");
            // The stripped text is "Archived items " (15 characters) plus 300 characters of "word
            // ", 315 in all. The summary must be cut at a word and stay within 200 characters plus
            // "...", 203 in all.
            string text = "<p>Archived <b>items</b> " + string.Concat(System.Linq.Enumerable.Repeat("word ", 60)) + "</p>";
            admin.Post(new Dictionary<string, string> { { "tbColumnOne", text } }, "btnSavePage");

            admin.Get("/SearchResults.aspx?search_text=Archived");
            string summary = System.Text.RegularExpressions.Regex.Match(admin.Html, "<p>(Archived.*)</p>").Groups[1].Value;
            Assert.StartsWith("Archived items word word", summary);
            Assert.EndsWith("word...", summary);
            Assert.True(summary.Length <= 203, summary);

            Assert.Contains("No page matches the search.", admin.Get("/SearchResults.aspx?search_text=nothing-like-this"));
            // A search with no search_text gives the same message as a search with no match.
            Assert.Contains("No page matches the search.", admin.Get("/SearchResults.aspx"));
        }

        [Fact]
        public void DeletePageWithChildren_AllDeletesTheSubtreeElseChildrenMoveUp()
        {
            Site admin = LoggedIn("admin");
            admin.Get("/Admin/Pages/DeletePage.aspx?page_id=4");
            Assert.Contains("and its sub-pages?", admin.Html);
            // ALL removes page 4 and its child 6, and with it the "Coming" text.
            admin.Post(new Dictionary<string, string> { { "rblOptions", "ALL" } }, "btnDelete");
            Assert.Equal(new[] { "1", "3", "5" }, admin.MenuPageIds());
            Assert.Contains("No page matches the search.", admin.Get("/SearchResults.aspx?search_text=Coming"));

            Site.ResetDatabase();
            admin.Get("/Admin/Pages/DeletePage.aspx?page_id=4");
            // With no option, child 6 moves up into page 4's place under page 3, giving 1, 3, 6,
            // 5.
            admin.Post(new Dictionary<string, string>(), "btnDelete");
            Assert.Equal(new[] { "1", "3", "6", "5" }, admin.MenuPageIds());
        }

        [Fact]
        public void Login_RefusesWrongPasswordsUnknownUsersAndEmptyFields()
        {
            Assert.Contains("Invalid login or password.", new Site().LogIn("admin", "wrong"));
            Assert.Contains("Invalid login or password.", new Site().LogIn("stranger", "stranger-pass"));
            // Empty fields give only the required messages; the invalid-login message must not
            // appear.
            string html = new Site().LogIn("", "");
            Assert.Contains("Login is required.", html);
            Assert.Contains("Password is required.", html);
            Assert.DoesNotContain("Invalid login or password.", html);
        }
    }
}
