/*
 * User control for a two-column page layout that either shows its two HTML columns or presents
 * them as text boxes for editing. The host sets PageMode before Page_Load, which then picks the
 * view or the edit panel. LoadContentSections fills the literals and the text boxes from the same
 * dictionary, and SaveContentSections reads the edits back. Content is keyed by the section names
 * ColumnOne and ColumnTwo.
 */
using System;
using System.Collections.Generic;

using System.Net.Mail;

using System.Web;
using System.Xml.XPath;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using RalvoLio.Helpers;
using RalvoLio.Data;
using RalvoLio.X509;
using RalvoLio.Exceptions;
using RalvoLio.Interfaces;
using RalvoLio.Attributes;

using SubSonic;

namespace RalvoLio.ContentTemplates
{
    [PageLayoutInfo("Two Column Layout", "TwoColumn.ascx")]
    public class TwoColumn : System.Web.UI.UserControl, IPageLayout
    {
        protected System.Web.UI.WebControls.Panel pnlView;
        protected System.Web.UI.WebControls.Literal columnOneView;
        protected System.Web.UI.WebControls.Literal columnTwoView;
        protected System.Web.UI.WebControls.Panel pnlEdit;
        protected System.Web.UI.WebControls.TextBox tbColumnOne;
        protected System.Web.UI.WebControls.TextBox tbColumnTwo;

        private ContentPageMode _pageMode;

        public ContentPageMode PageMode
        {
            get { return _pageMode; }
            set { _pageMode = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only View shows the read-only panel; every other mode shows the edit panel.
            if (_pageMode == ContentPageMode.View)
            {
                pnlView.Visible = true;
                pnlEdit.Visible = false;
            }
            else
            {
                pnlView.Visible = false;
                pnlEdit.Visible = true;
            }
        }

        /// <summary>
        /// A missing key leaves that column's controls untouched rather than clearing them, so a
        /// dictionary holding only ColumnOne fills just the first column.
        /// </summary>
        public void LoadContentSections(Dictionary<string, string> contentSections)
        {
            if (contentSections.ContainsKey("ColumnOne"))
            {
                columnOneView.Text = contentSections["ColumnOne"];
                tbColumnOne.Text = contentSections["ColumnOne"];
            }

            if (contentSections.ContainsKey("ColumnTwo"))
            {
                columnTwoView.Text = contentSections["ColumnTwo"];
                tbColumnTwo.Text = contentSections["ColumnTwo"];
            }
        }

        /// <summary>
        /// Always returns both keys, taken from the text boxes, so an empty box is saved as an
        /// empty string.
        /// </summary>
        public Dictionary<string, string> SaveContentSections()
        {
            // Extract out HTML content
            Dictionary<string, string> contentSections = new Dictionary<string, string>();
            contentSections["ColumnOne"] = tbColumnOne.Text;
            contentSections["ColumnTwo"] = tbColumnTwo.Text;

            return contentSections;
        }

        /// <summary>
        /// This override and OnPreRender below only forward to the base class.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }
    }
}
