/*
 * Asks for confirmation before deleting one area, deletes it on confirmation, and returns to the
 * area list. OnInit parses area_id into areaId before Page_Load runs. On the first request,
 * Page_Load shows the area's title only to a system administrator or an administrator of that
 * area, and swaps the content panel for the security-error panel for anyone else. The Yes handler
 * reads area_id again and repeats the permission check on the postback before calling Area.Delete.
 * Both buttons finish by redirecting to List.aspx.
 */
using System;
using System.Collections.Generic;

using System.Net.Mail;

using System.Web;
using System.Xml.XPath;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using RalvoLio.Helpers;
using RalvoLio.Data;
using RalvoLio.X509;
using RalvoLio.Exceptions;

using SubSonic;

namespace RalvoLio.Admin.Areas
{
    public class Delete : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Panel pnlSecurityError;
        protected System.Web.UI.WebControls.Panel pnlPageContent;
        protected System.Web.UI.WebControls.Label lblAreaTitle;
        protected System.Web.UI.WebControls.Button btnYes;
        protected System.Web.UI.WebControls.Button btnNo;

        //
        // Query String Parameters
         // area_id                 - required

         //
         // Template variables
        private int? areaId = null;

        protected override void OnInit(EventArgs e)
        {
            //
            // Check if an area id was provided in the query string
            //
            if (!String.IsNullOrEmpty(Request.QueryString["area_id"]))
            {
                int b = 0;
                if (int.TryParse(Request.QueryString["area_id"], out b))
                {
                    areaId = b;
                }                
            }

            //
            // Call Base
            //
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // With no valid id, nothing is loaded and both panels keep the visibility set in
                // the markup.
                if (!areaId.HasValue)
                    return;

                if (SecurityHelpers.IsSystemAdministrator(Session) || SecurityHelpers.IsAreaAdministrator(Session, areaId.Value))
                {
                    Area area = Area.FetchByID(areaId.Value);
                    lblAreaTitle.Text = area.Title;
                }
                else
                {
                    pnlSecurityError.Visible = true;
                    pnlPageContent.Visible = false;
                }
            }
        }

        protected void btnYes_Click(object sender, System.EventArgs e)
        {
            int? pageId = null;

            // Parsed from the query string again instead of read from areaId, with the same rules,
            // so a missing or non-numeric value makes the click do nothing.
            if (!String.IsNullOrEmpty(Request.QueryString["area_id"]))
            {
                int b = 0;
                if (int.TryParse(Request.QueryString["area_id"], out b))
                {
                    pageId = b;
                }
            }

            if (pageId == null)
            {
                return;
            }

            // Checked again because the Page_Load check runs only on the first request, not on
            // this postback.
            if (!(SecurityHelpers.IsSystemAdministrator(Session) || SecurityHelpers.IsAreaAdministrator(Session, pageId.Value)))
            {
                pnlSecurityError.Visible = true;
                pnlPageContent.Visible = false;
                return;
            }

            Area.Delete(pageId.Value);
            Response.Redirect(UrlHelpers.GetWebRoot(Request) + "/Admin/Areas/List.aspx");
        }

        protected void btnNo_Click(object sender, System.EventArgs e)
        {
            Response.Redirect(UrlHelpers.GetWebRoot(Request) + "/Admin/Areas/List.aspx");
        }
    }
}
