namespace RalvoLio.Admin.Pages {
    
    
    public partial class _MoveHierarchyItems {
        
        protected global::System.Web.UI.WebControls.Literal ltrItems;
    }
}
