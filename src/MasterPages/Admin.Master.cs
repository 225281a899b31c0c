/*
 * Admin master page; besides an empty load handler, it only returns the site web root for the
 * current request from the URL helper.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SubSonic;

namespace RalvoLio.MasterPages
{
    public partial class Admin : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public string GetWebRoot()
        {
            return Helpers.UrlHelpers.GetWebRoot(this.Request);
        }
    }
}
