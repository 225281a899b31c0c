namespace RalvoLio {
    
    
    public partial class SearchResults {
        
        protected global::System.Web.UI.WebControls.Literal ltrSearchText;
        
        protected global::System.Web.UI.WebControls.Panel pnlResults;
        
        protected global::System.Web.UI.WebControls.Repeater rptResults;
        
        protected global::System.Web.UI.WebControls.Panel pnlNoResults;
    }
}
