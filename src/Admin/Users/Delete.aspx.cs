/*
 * Confirms and performs the deletion of the user named by the user_id query string. OnInit stores
 * the id before Page_Load runs. The first request then shows the user's login for confirmation.
 * Yes removes the user's area-administrator rows and then the user, and both Yes and No end on the
 * user list. The page load and the Yes handler each check for a system administrator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RalvoLio.Controls;
using RalvoLio.Data;
using RalvoLio.Helpers;
using SubSonic;

namespace RalvoLio.Admin.Users
{
    public class Delete : System.Web.UI.Page
    {
        /// <summary>
        /// Stays empty when user_id is absent, and then no login is shown.
        /// </summary>
        string _userId = String.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (SecurityHelpers.IsSystemAdministrator(Session))
            {
                if (!Page.IsPostBack)
                {
                    if (!String.IsNullOrEmpty(_userId))
                    {
                        User user = LoadUser(_userId);
                        // An unknown id leaves the login literal blank.
                        if (user != null)
                        {
                            ltrLogin.Text = user.Login;
                        }
                    }
                }
            }
            else
            {
                pnlSecurityError.Visible = true;
                pnlPageContent.Visible = false;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (!String.IsNullOrEmpty(Request.QueryString["user_id"]))
            {
                _userId = Request.QueryString["user_id"];
            }
        }

        User LoadUser(string userId)
        {
            User user = Data.User.FetchByID(userId);
            
            return user;
        }

        
        protected void btnYes_Click(object sender, EventArgs e)
        {            
            // Page_Load only swaps panels on a postback and does not stop this event, so the
            // handler checks access itself before deleting.
            if (!SecurityHelpers.IsSystemAdministrator(Session))
            {
                pnlSecurityError.Visible = true;
                pnlPageContent.Visible = false;
                return;
            }

            User user = LoadUser(_userId);
            // An unknown id skips the deletion but still redirects to the list.
            if (user != null)
            {
                // delete area administrator before the user..
                DB.Delete().From(Tables.AreaAdministrator).Where(AreaAdministrator.UserIdColumn.ToString()).IsEqualTo(user.Id)
                    .Execute();

                Data.User.Destroy(user.Id);
            }
                        
            Response.Redirect(string.Format("{0}/Admin/Users/List.aspx", UrlHelpers.GetWebRoot(Request)));
        }
        protected void btnNo_Click(object sender, EventArgs e)
        {
            Response.Redirect(string.Format("{0}/Admin/Users/List.aspx", UrlHelpers.GetWebRoot(Request)));
        }
        
        #region Web Form Designer generated code
        protected Panel pnlSecurityError;
        protected Panel pnlPageContent;
        #endregion
        protected Literal ltrLogin;
        protected Button btnYes;
        protected Button btnNo;
    }
}
