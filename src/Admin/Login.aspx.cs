/*
 * Admin sign-in page. A session that already counts as logged in is redirected straight to the
 * area list under the web root. Otherwise, once page validation passes, the entered login and
 * password go to the security helper, which either leads to the same redirect or shows an error.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RalvoLio.Admin
{
    public partial class Login : System.Web.UI.Page
    {


        protected void Page_Load(object sender, EventArgs e)
        {
            if (Helpers.SecurityHelpers.IsLoggedInUser(Session))
            {
                Response.Redirect(Helpers.UrlHelpers.GetWebRoot(Request) + "/Admin/Areas/List.aspx");
            }
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                if (Helpers.SecurityHelpers.LoginUser(Session, tbLogin.Text, tbPassword.Text))
                {
                    Response.Redirect(Helpers.UrlHelpers.GetWebRoot(Request) + "/Admin/Areas/List.aspx");
                }
                else
                {
                    lblErrorMessage.Text = "Invalid login or password.";
                }
            }
        }
    }
}
