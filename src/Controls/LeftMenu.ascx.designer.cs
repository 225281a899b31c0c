namespace RalvoLio.Controls {
    
    
    public partial class LeftMenu {
        
        protected global::System.Web.UI.WebControls.Literal ltrMenuItems;
    }
}
