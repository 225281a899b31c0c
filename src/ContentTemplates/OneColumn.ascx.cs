/*
 * Single-column page layout that shows its one content section either as read-only text or in an
 * edit box, chosen by PageMode. PageMode must be set before Page_Load: View shows pnlView and any
 * other mode shows pnlEdit. Content moves in and out under the key "ColumnOne".
 * LoadContentSections copies it into both controls and ignores a dictionary that lacks the key,
 * and SaveContentSections always returns that one key, read from the edit box.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using RalvoLio;
using RalvoLio.Attributes;
using RalvoLio.Interfaces;

namespace RalvoLio.ContentTemplates
{
    [PageLayoutInfo("One Column Layout", "OneColumn.ascx")]
    public partial class OneColumn : System.Web.UI.UserControl, IPageLayout
    {
        #region Private Members

        private ContentPageMode _pageMode;

        #endregion

        #region Public Properties

        public ContentPageMode PageMode
        {
            get { return _pageMode; }
            set { _pageMode = value; }
        }

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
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

        #endregion

        #region Public Methods

        public void LoadContentSections(Dictionary<string, string> contentSections)
        {
            if (contentSections.ContainsKey("ColumnOne"))
            {
                columnOneView.Text = contentSections["ColumnOne"];
                tbColumnOne.Text = contentSections["ColumnOne"];
            }
        }

        public Dictionary<string, string> SaveContentSections()
        {
            Dictionary<string, string> returnSections = new Dictionary<string, string>();
            returnSections["ColumnOne"] = tbColumnOne.Text;

            return returnSections;
        }

        #endregion
    }
}
