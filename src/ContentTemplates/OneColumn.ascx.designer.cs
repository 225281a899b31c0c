namespace RalvoLio.ContentTemplates {
    
    
    public partial class OneColumn {
        
        protected global::System.Web.UI.WebControls.Panel pnlView;
        
        protected global::System.Web.UI.WebControls.Literal columnOneView;
        
        protected global::System.Web.UI.WebControls.Panel pnlEdit;
        
        protected global::System.Web.UI.WebControls.TextBox tbColumnOne;
    }
}
