using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalvoLio.Tests
{
    /// <summary>
    /// One user's browser: a cookie-keeping client on the started site, and form posts back to a
    /// page with its hidden fields and control names.
    /// </summary>
    public class Site
    {
        public const string Root = "http://127.0.0.1:8080";
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        public string Url { get; private set; }
        public string Html { get; private set; }

        /// <summary>Reloads the seed, so that each test starts from the same data.</summary>
        public static void ResetDatabase()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "db", "setup.sh")))
                dir = Path.GetDirectoryName(dir);
            Process.Start("bash", new[] { Path.Combine(dir, "db", "setup.sh"), "--fresh" }).WaitForExit();
        }

        public string Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, Root + path));
        }

        /// <summary>
        /// Posts the current page back: its fields as the page holds them, values set by control
        /// ID (or by full name for __EVENTTARGET), and the named button.
        /// </summary>
        public string Post(Dictionary<string, string> values, string button = null)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                string type = Attribute(m.Value, "type"), name = Attribute(m.Value, "name");
                if (name != null && (type == "hidden" || type == "text" || type == "password" || m.Value.Contains("checked")))
                    form[name] = Attribute(m.Value, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                form[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "^\r?\n", ""));
            foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match selected = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (selected.Success)
                    form[WebUtility.HtmlDecode(m.Groups[1].Value)] = selected.Groups[1].Value;
            }
            foreach (var value in values)
                form[value.Key.StartsWith("__") ? value.Key : Name(value.Key)] = value.Value;
            if (button != null)
                form[Name(button)] = button;
            string action = Url.Substring(0, Url.LastIndexOf('/') + 1) + WebUtility.HtmlDecode(Attribute(Regex.Match(Html, "<form[^>]*>").Value, "action"));
            return Send(new HttpRequestMessage(HttpMethod.Post, action) { Content = new FormUrlEncodedContent(form) });
        }

        public string LogIn(string login, string password)
        {
            Get("/Admin/Login.aspx");
            return Post(new Dictionary<string, string> { { "tbLogin", login }, { "tbPassword", password } }, "btnLogin");
        }

        /// <summary>The form name of the control whose ID is id.</summary>
        public string Name(string id)
        {
            return WebUtility.HtmlDecode(Regex.Match(Html, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value);
        }

        /// <summary>The ids of the pages linked from the left menu, in menu order.</summary>
        public List<string> MenuPageIds()
        {
            var ids = new List<string>();
            string menu = Regex.Match(Html, "<ul class=\"left_menu\">(.*?)\n").Groups[1].Value;
            foreach (Match m in Regex.Matches(menu, "page_id=(\\d+)"))
                ids.Add(m.Groups[1].Value);
            return ids;
        }

        /// <summary>The item ids of a sortable list (Admin/Areas/List, Admin/Pages/List).</summary>
        public List<string> ListItemIds()
        {
            var ids = new List<string>();
            foreach (Match m in Regex.Matches(Html, "<li id=\"item_(\\d+)\""))
                ids.Add(m.Groups[1].Value);
            return ids;
        }

        private string Send(HttpRequestMessage request)
        {
            HttpResponseMessage response = client.SendAsync(request).Result;
            Url = response.RequestMessage.RequestUri.ToString();
            Html = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, Url + " answered " + (int)response.StatusCode);
            return Html;
        }

        private static string Attribute(string tag, string name)
        {
            Match m = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }
    }
}
