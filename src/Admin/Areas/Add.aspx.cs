/*
 * For system administrators, creates a new area along with a first content page and the set of
 * users who will administer it. On the first request the people list box is filled with every
 * user, sorted by display name. The grant and revoke buttons then move entries between the people
 * list and the administrators list across postbacks, and view state keeps those moves. On submit,
 * the area is saved first so it has an Id. The content page is then saved with that Id, one
 * administrator row is inserted per entry left in the administrators list, and the browser is
 * redirected to the area list. Anyone who is not a system administrator sees only the security
 * error panel.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using RalvoLio.Data;
using System.Collections.Generic;

namespace RalvoLio.Admin.Areas
{
    public partial class Add : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Helpers.SecurityHelpers.IsSystemAdministrator(Session))
            {
                // Bind only on the first request, because rebinding on a postback would discard
                // the grant and revoke moves that view state carries.
                if (!this.Page.IsPostBack)
                {
                    UserCollection users = DB.Select().From(Tables.User).OrderAsc(Data.User.DisplayNameColumn.ToString()).ExecuteAsCollection<UserCollection>();
                    lbPeople.DataSource = users;
                    lbPeople.DataTextField = "DisplayName";
                    // The user Id becomes each item's value, which btnAddArea_Click later writes
                    // as the UserId of an administrator row.
                    lbPeople.DataValueField = "Id";
                    lbPeople.DataBind();
                }
            }
            else
            {
                pnlSecurityError.Visible = true;
                pnlPageContent.Visible = false;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }

        #region Events

        protected void btnAddArea_Click(object sender, EventArgs e)
        {
            // The admin check is repeated here because the click handler runs on a postback
            // whatever panel Page_Load showed.
            if (Page.IsValid && Helpers.SecurityHelpers.IsSystemAdministrator(Session))
            {
                //create the new area
                Area area = new Area();
                area.Title = tbTitle.Text;
                // Saving first assigns area.Id, which the content page and the administrator rows
                // below both reference.
                area.Save();

                //create the default content page
                ContentPage content = new ContentPage();
                content.AreaId = area.Id;
                content.Title = tbTitle.Text;
                // The first page of every new area uses the OneColumn template, which Default.aspx
                // loads from ~/ContentTemplates/.
                content.ContentTemplate = "OneColumn.ascx";
                content.Save();

                //add the designated area administrators to the area
                List<SubSonic.Insert> inserts = new List<SubSonic.Insert>();
                // Every item in the administrators list is inserted, not just the selected ones;
                // an empty list queues no inserts.
                foreach (ListItem item in lbAdministrators.Items)
                {
                    inserts.Add(DB.Insert().Into(AreaAdministrator.Schema, AreaAdministrator.AreaIdColumn.ToString(), AreaAdministrator.UserIdColumn.ToString()).Values(area.Id, item.Value));
                }
                // SubSonic runs the queued inserts together as one transaction.
                SubSonic.SqlQuery.ExecuteTransaction(inserts);

                // Redirect only once the area reports no unsaved changes; otherwise the form
                // renders again.
                if (!area.IsDirty)
                {
                    Response.Redirect(Helpers.UrlHelpers.GetWebRoot(Request) + "/Admin/Areas/List.aspx");
                }
            }
        }

        protected void btnGrant_Click(object sender, EventArgs e)
        {
            if (lbPeople.SelectedItem != null)
            {
                ListItem item = lbPeople.SelectedItem;
                // Clear the selection so the item arrives unselected in the other list;
                // btnRevoke_Click does the same in the opposite direction.
                item.Selected = false;
                lbAdministrators.Items.Add(item);
                lbPeople.Items.Remove(item);
            }
        }

        protected void btnRevoke_Click(object sender, EventArgs e)
        {
            if (lbAdministrators.SelectedItem != null)
            {
                ListItem item = lbAdministrators.SelectedItem;
                item.Selected = false;
                lbPeople.Items.Add(item);
                lbAdministrators.Items.Remove(item);
            }
        }

        #endregion

        protected Panel pnlSecurityError;
        protected Panel pnlPageContent;
        protected ValidationSummary vsErrorMessage;
        protected TextBox tbTitle;
        protected RequiredFieldValidator rfvTitle;
        protected ListBox lbPeople;
        protected Button btnGrant;
        protected Button btnRevoke;
        protected ListBox lbAdministrators;
        protected Button btnAddArea;
    }
}
