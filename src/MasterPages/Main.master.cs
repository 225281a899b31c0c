/*
 * Master page for the site layout. Its only logic is GetWebRoot, which returns the site root for
 * the current request so that markup can build links from it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RalvoLio.Data;
using RalvoLio.Helpers;

namespace RalvoLio.MasterPages
{
    public class Main : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        
        /// <summary>
        /// Passes this master page's request to UrlHelpers.GetWebRoot.
        /// </summary>
        public string GetWebRoot()
        {
            return UrlHelpers.GetWebRoot(this.Request);
        }
        
        #region Web Form Designer generated code
        protected HtmlForm mainForm;
        protected ContentPlaceHolder headerGraphicPlaceHolder;
        protected Controls.LeftMenu leftMenu;
        protected ContentPlaceHolder pageBodyContentPlaceHolder;
        #endregion
    }
}
