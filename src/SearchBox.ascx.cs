/*
 * Sends the typed text to the search results page. The text is URL-encoded into the search_text
 * query string, so "a b&c" becomes "a+b%26c" and the ampersand cannot split the parameter.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RalvoLio.Helpers;

namespace RalvoLio
{
    public class SearchBox : System.Web.UI.UserControl
    {
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            Response.Redirect(string.Format("{0}/SearchResults.aspx?search_text={1}", UrlHelpers.GetWebRoot(Request), HttpUtility.UrlEncode(tbSearchText.Text)));
        }
        #region Web Form Designer generated code
        protected TextBox tbSearchText;
        protected Button btnExecuteSearch;
        #endregion
    }
}
