namespace RalvoLio.Admin.Pages {
    
    
    public partial class Move {
        
        protected global::System.Web.UI.WebControls.Panel pnlSecurityError;
        
        protected global::System.Web.UI.WebControls.Panel pnlPageContent;
        
        protected global::System.Web.UI.WebControls.HiddenField pageToMoveId;
        
        protected global::System.Web.UI.WebControls.Literal ltrSiteHierarchy;
    }
}
