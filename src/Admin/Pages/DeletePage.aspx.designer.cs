namespace RalvoLio.Admin.Pages
{
    public partial class DeletePage
    {
        protected global::System.Web.UI.WebControls.Panel pnlSecurityError;

        protected global::System.Web.UI.WebControls.Panel pnlPageContent;

        protected global::System.Web.UI.WebControls.Panel pnlPageTreeDelete;

        protected global::System.Web.UI.WebControls.Literal ltrPageTitleTree;

        protected global::System.Web.UI.WebControls.RadioButtonList rblOptions;

        protected global::System.Web.UI.WebControls.Panel pnlSinglePageDelete;

        protected global::System.Web.UI.WebControls.Literal ltrPageTitleSingle;

        protected global::System.Web.UI.WebControls.Button btnDelete;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
