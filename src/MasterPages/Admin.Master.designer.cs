namespace RalvoLio.MasterPages {
    
    
    public partial class Admin {
        
        protected global::System.Web.UI.HtmlControls.HtmlForm mainForm;
        
        protected global::RalvoLio.Controls.LeftMenu leftMenuAdmin;
        
        protected global::System.Web.UI.WebControls.ContentPlaceHolder pageBodyContentPlaceHolder;
    }
}
