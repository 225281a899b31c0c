/*
 * Logs the session's user out through SecurityHelpers and sends the browser to Default.aspx under
 * the application root.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using RalvoLio.Helpers;

namespace RalvoLio.Admin
{
    public partial class Logout : System.Web.UI.Page
    {
        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            SecurityHelpers.LogoutUser(Session);
            Response.Redirect(UrlHelpers.GetWebRoot(Request) + "/Default.aspx");
        }

        #endregion
    }
}
