namespace RalvoLio.Admin.Areas {
    
    
    public partial class List {
        
        protected global::System.Web.UI.WebControls.HiddenField areaPositions;
        
        protected global::System.Web.UI.WebControls.Repeater rptAreasList;
    }
}
