/*
 * Lets an administrator rename an area and choose which users administer it. OnInit reads the
 * area_id query string into areaId, and the first request checks access, fills the title and
 * splits all users into two list boxes: current administrators and everyone else, sorted by
 * display name. Grant and Revoke postbacks move one selected user between the boxes without
 * touching the database. Save repeats the access check, stores the title and rewrites the area's
 * administrator rows from whatever the administrators box holds at that moment.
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

namespace RalvoLio.Admin.Areas
{
    public class Edit : System.Web.UI.Page
    {
        /// <summary>
        /// Stays null when area_id is missing or not an integer, and then Page_Load leaves the form
        /// unfilled.
        /// </summary>
        int? areaId = null;

        protected override void OnInit(EventArgs e)
        {
            if (!String.IsNullOrEmpty(Request.QueryString["area_id"]))
            {
                int id;
                // For example, "7" gives 7, while "abc" fails TryParse and leaves areaId null.
                if (Int32.TryParse(Request.QueryString["area_id"], out id))
                    areaId = id;
            }

            base.OnInit(e);
        }        

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request matters because rebinding on a Grant or Revoke
            // postback would reset both boxes and lose the moves.
            if (!Page.IsPostBack)
            {                
                if (areaId == null)
                    return;

                // Either role is enough. With neither role, the error panel replaces the content
                // and no area data is loaded.
                if (!SecurityHelpers.IsSystemAdministrator(Session) &&
                    !SecurityHelpers.IsAreaAdministrator(Session, areaId))
                {
                    pnlSecurityError.Visible = true;
                    pnlPageContent.Visible = false;
                    return;
                }

                Area area = Area.FetchByID(areaId);
                tbTitle.Text = area.Title;

                // Joins users to this area's AreaAdministrator rows, so the result is exactly the
                // current administrators.
                UserCollection admins = DB.Select().From(Tables.User)
                    .InnerJoin(AreaAdministrator.UserIdColumn, Data.User.IdColumn)
                        .Where(AreaAdministrator.AreaIdColumn.ToString()).IsEqualTo(area.Id)
                        .ExecuteAsCollection<UserCollection>() as UserCollection;

                lbAdministrators.DataSource = admins;
                lbAdministrators.DataTextField = "DisplayName";
                lbAdministrators.DataValueField = "Id";
                lbAdministrators.DataBind();

                // These ids are kept out of the second list so that no user appears in both boxes.
                List<int> excludedUsers = new List<int>();
                foreach (User user in admins)
                    excludedUsers.Add(user.Id);

                UserCollection availableUsers;
                // When the area has no administrators, the NotIn filter is dropped and every user
                // is listed.
                if (excludedUsers.Count > 0)
                    availableUsers = DB.Select().From(Tables.User).Where(Data.User.IdColumn).NotIn(excludedUsers).OrderAsc(Data.User.DisplayNameColumn.ToString()).ExecuteAsCollection<UserCollection>() as UserCollection;
                else
                    availableUsers = DB.Select().From(Tables.User).OrderAsc(Data.User.DisplayNameColumn.ToString()).ExecuteAsCollection<UserCollection>() as UserCollection;

                lbPeople.DataSource = availableUsers;
                lbPeople.DataTextField = "DisplayName";
                lbPeople.DataValueField = "Id";
                lbPeople.DataBind();
            }
        }


        protected void btnSave_Click(object sender, EventArgs e)
        {
            // This local shadows the areaId field and is parsed from the query string the same
            // way.
            int? areaId = null;
            if (!String.IsNullOrEmpty(Request.QueryString["area_id"]))
            {
                int id;
                if (Int32.TryParse(Request.QueryString["area_id"], out id))
                    areaId = id;
            }

            if (areaId == null)
                return;

            // The check is repeated here because Page_Load checks access only on the first
            // request, and this handler runs on a postback.
            if (!SecurityHelpers.IsSystemAdministrator(Session) &&
                !SecurityHelpers.IsAreaAdministrator(Session, areaId))
            {
                pnlSecurityError.Visible = true;
                pnlPageContent.Visible = false;
                return;
            }
                        
            Area area = Area.FetchByID(areaId.Value);
            area.Title = tbTitle.Text;
            // The delete and inserts that follow make the stored set match the box exactly. Items
            // with values 3 and 8 produce rows (area, 3) and (area, 8), and an empty box leaves
            // the area with no administrators.
            area.Save();

            // delete existing area administrators
            DB.Delete().From(Tables.AreaAdministrator).Where(AreaAdministrator.AreaIdColumn.ToString()).IsEqualTo(area.Id)
                .Execute();

            // save new list of administrators
            List<Insert> insertQueries = new List<Insert>();
            foreach(ListItem item in lbAdministrators.Items)
            {
                insertQueries.Add(DB.Insert().Into(AreaAdministrator.Schema, AreaAdministrator.AreaIdColumn.ToString(), AreaAdministrator.UserIdColumn.ToString())
                    .Values(area.Id, item.Value));            
            }
            // The inserts are executed together as one transaction.
            SubSonic.SqlQuery.ExecuteTransaction(insertQueries);
            
            // After the save, IsDirty is tested. When it reports no pending changes the browser
            // goes to the area list; otherwise the page re-renders.
            if (!area.IsDirty)
                Response.Redirect(UrlHelpers.GetWebRoot(Request) + "/Admin/Areas/List.aspx");
        }

        protected void btnGrant_Click(object sender, EventArgs e)
        {
            // With nothing selected the click does nothing.
            if (lbPeople.SelectedItem != null)
            {
                ListItem itemToMove = lbPeople.SelectedItem;
                // Clearing Selected keeps the moved item from arriving already selected in the
                // administrators box.
                itemToMove.Selected = false;
                lbAdministrators.Items.Add(itemToMove);
                lbPeople.Items.Remove(itemToMove);
            }
        }
        
        protected void btnRevoke_Click(object sender, EventArgs e)
        {
            // Mirrors btnGrant_Click in the opposite direction. With nothing selected in the
            // administrators box the click does nothing.
            if (lbAdministrators.SelectedItem != null)
            {
                ListItem itemToMove = lbAdministrators.SelectedItem;
                itemToMove.Selected = false;
                lbPeople.Items.Add(itemToMove);
                lbAdministrators.Items.Remove(itemToMove);
            }
        }

        #region Web Form Designer generated code
        protected Panel pnlSecurityError;
        protected Panel pnlPageContent;
        protected ValidationSummary vsErrorMessage;
        protected TextBox tbTitle;
        protected RequiredFieldValidator rfvTitle;
        protected ListBox lbPeople;
        protected Button btnGrant;
        protected Button btnRevoke;
        protected ListBox lbAdministrators;
        protected Button btnSave;
        #endregion
    }
}
