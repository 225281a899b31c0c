/*
 * Creates a user from a login, a display name and a system-administrator flag, then redirects to
 * the user list. Only a system administrator can add users. LoginExistsCheck is a server
 * validation handler that rejects a login already stored, and the save happens only when the page
 * is valid.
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
    public class Add : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // A non-administrator gets the error panel and nothing is saved.
            if (SecurityHelpers.IsSystemAdministrator(Session))
            {
                if (this.Page.IsValid)
                {
                    User user = new User();
                    user.Login = tbLogin.Text;
                    user.DisplayName = tbDisplayName.Text;
                    user.IsSystemAdministrator = cbIsSystemAdmin.Checked;
                    user.Save();

                    Response.Redirect(string.Format("{0}/Admin/Users/List.aspx", UrlHelpers.GetWebRoot(Request)));
                }
            }
            else
            {
                pnlSecurityError.Visible = true;
                pnlPageContent.Visible = false;
            }
        }

        protected void LoginExistsCheck(object sender, ServerValidateEventArgs args)
        {
            // Looks for a row whose login equals the typed text. Any match makes the validation
            // fail.
            User userByLogin = DB.Select().From(Tables.User).Where(Data.User.LoginColumn.ToString()).IsEqualTo(tbLogin.Text).ExecuteSingle<User>();
            if (userByLogin == null)
            {
                args.IsValid = true;
            }
            else
            {
                args.IsValid = false;
            }
        }

        #region Web Form Designer generated code
        protected Panel pnlSecurityError;
        protected Panel pnlPageContent;
        protected ValidationSummary vsErrorMessage;
        protected TextBox tbLogin;
        protected RequiredFieldValidator rfvLogin;
        protected TextBox tbDisplayName;
        protected RequiredFieldValidator rfvDisplayName;
        protected CheckBox cbIsSystemAdmin;
        protected Button btnAdd;
        protected CustomValidator cvLoginExists;
        #endregion
    }
}
