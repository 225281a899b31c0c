/*
 * Shows, edits or adds a content page, using the page_mode, page_id and parent_id query values
 * that LoadParams reads at the start of every request. View mode reads the page and its sections
 * into a name-to-content dictionary and hands them to the template user control. Header graphic
 * and footer fall back to the area's top-level page and then to site defaults. Edit and Add check
 * permissions and load the template into the edit placeholder. A control added at runtime is not
 * rebuilt on postback, so SaveViewState records its file, ID and mode, and LoadViewState recreates
 * it before the save and layout-change handlers read Controls[0].
 */
using System;
using System.Data;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RalvoLio.Data;
using RalvoLio.Interfaces;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;

namespace RalvoLio
{
    public partial class Default : System.Web.UI.Page
    {
        #region Member Variables

        /// <summary>
        /// Id of the page being viewed or edited, taken from page_id or else the DefaultPageId app
        /// setting.
        /// </summary>
        private string _pageId;
        /// <summary>
        /// Set only from parent_id; in Add mode the new page takes this page's area and is placed
        /// under it.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Stays View unless page_mode is "add" or "edit" in any letter case.
        /// </summary>
        private ContentPageMode _pageMode = ContentPageMode.View;

        #endregion

        #region Page Event Handlers

        protected void Page_Load(object sender, EventArgs e) 
        {
            // Runs on postbacks too, because the click handlers depend on the mode and ids read
            // here.
            LoadParams();

            // Setup runs on the first request only; on a postback the edit layout control is
            // rebuilt by LoadViewState instead.
            if (!this.Page.IsPostBack)
            {
                if (_pageMode == ContentPageMode.View)
                {
                    pnlView.Visible = true;
                    imgHeaderGraphicView.Visible = true;
                    pnlEdit.Visible = false;
                    tbHeaderGraphicEdit.Visible = false;
                    // Each mode uses its own CSS class on the header panel: top_graphic_view here,
                    // top_graphic_edit in Edit and Add.
                    pnlTopGraphic.CssClass = "top_graphic_view";

                    ContentPage content = ContentPage.FetchByID(_pageId);
                    ContentPageSectionCollection contentSections = DB.Select()
                                                                    .From(Tables.ContentPageSection)
                                                                    .Where(ContentPageSection.PageIdColumn)
                                                                        .IsEqualTo(_pageId)
                                                                    .ExecuteAsCollection<ContentPageSectionCollection>();
                    Dictionary<string,string> contentSectionList = new Dictionary<string,string>();
                    foreach (ContentPageSection section in contentSections)
                    {
                        // Dictionary.Add throws on a repeated key, so section names must be unique
                        // within a page.
                        contentSectionList.Add(section.SectionName, section.SectionContent);
                    }

                    //determine if user has permissions to edit the page
                    if (Helpers.SecurityHelpers.IsSystemAdministrator(Session) || Helpers.SecurityHelpers.IsAreaAdministrator(Session, content.AreaId))
	                {
                        //show the edit button
                        hlEditPage.Visible = true;
	                }

                    //load the top level graphic
                    imgHeaderGraphicView.ImageUrl = GetTopGraphicPath(content);

                    //set the page title
                    ltrPageTitle.Text = content.Title;

                    //set the edit link
                    hlEditPage.NavigateUrl = Helpers.UrlHelpers.GetWebRoot(Request) + "/Default.aspx?page_mode=Edit&page_id=" + _pageId;

                    //set the footer
                    ltrFooter.Text = GetFooterContent(content);

                    //load the appropriate page layout control (based on the ContentTemplate property)
                    IPageLayout layout = (IPageLayout)this.Page.LoadControl("~/ContentTemplates/" + content.ContentTemplate);
                    // The template file named in the page record must be an .ascx under
                    // ~/ContentTemplates whose class implements IPageLayout, or the cast fails.
                    phPageLayoutControlView.Controls.Add((UserControl)layout);
                    layout.PageMode = _pageMode;
                    layout.LoadContentSections(contentSectionList);
                }
                else if (_pageMode == ContentPageMode.Edit)
                {
                    //page id is required for editing pages
                    if (string.IsNullOrEmpty(_pageId)) { return; }

                    // The page's AreaId decides whether an area administrator may edit it.
                    ContentPage content = ContentPage.FetchByID(_pageId);
                    ContentPageSectionCollection contentSections = DB.Select()
                                                                    .From(Tables.ContentPageSection)
                                                                    .Where(ContentPageSection.PageIdColumn)
                                                                        .IsEqualTo(_pageId)
                                                                    .ExecuteAsCollection<ContentPageSectionCollection>();

                    //determine if user has permissions to edit the page
                    if (Helpers.SecurityHelpers.IsSystemAdministrator(Session) || Helpers.SecurityHelpers.IsAreaAdministrator(Session, content.AreaId))
                    {
                        // Edit panels are switched on only after the permission check passes.
                        pnlView.Visible = false;
                        imgHeaderGraphicView.Visible = false;
                        pnlEdit.Visible = true;
                        tbHeaderGraphicEdit.Visible = true;
                        pnlTopGraphic.CssClass = "top_graphic_edit";

                        Dictionary<string, string> contentSectionList = new Dictionary<string, string>();
                        foreach (ContentPageSection section in contentSections)
                        {
                            contentSectionList.Add(section.SectionName, section.SectionContent);
                        }

                        //load the top level graphic
                        if (!string.IsNullOrEmpty(content.TopGraphicPath))
                        {
                            // The stored path is relative to the web root, so it is wrapped back
                            // into markup with the root in front; with root "/site" and path
                            // "/Images/a.jpg" this gives <img src="/site/Images/a.jpg" />, which
                            // ParseTopGraphicPath reverses on save.
                            tbHeaderGraphicEdit.Text = string.Format("<img src=\"{0}{1}\" />", Helpers.UrlHelpers.GetWebRoot(Request), content.TopGraphicPath);
                        }

                        //set the title
                        tbTitle.Text = content.Title;

                        //set the footer
                        tbFooterEdit.Text = content.FooterContent;

                        //load the content templates and set the dropdown
                        LoadContentTemplates(content.ContentTemplate);
                        
                        //load the appropriate page layout control (based on the ContentTemplate property)
                        IPageLayout layout = (IPageLayout)this.Page.LoadControl("~/ContentTemplates/" + content.ContentTemplate);
                        // The fixed ID "pageLayoutControl" is what SaveViewState records, so the
                        // rebuilt control has the same ID and posted values for its children map
                        // back to it.
                        phPageLayoutControlEdit.Controls.Add((UserControl)layout);
                        ((UserControl)layout).ID = "pageLayoutControl";
                        layout.PageMode = _pageMode;
                        layout.LoadContentSections(contentSectionList);
                    }
                    else
                    {
                        // Users without rights see only the security error panel, as in Add mode.
                        pnlSecurityError.Visible = true;
                        pnlPageContent.Visible = false;
                    }

                }
                else if (_pageMode == ContentPageMode.Add)
                {
                    //the parent id is required for adding pages
                    if (string.IsNullOrEmpty(_parentId)) { return; }

                    // The parent page supplies the area used for the permission check and later
                    // for the new page.
                    ContentPage parent = ContentPage.FetchByID(_parentId);

                    //determine if user has permissions to edit the page
                    if (Helpers.SecurityHelpers.IsSystemAdministrator(Session) || Helpers.SecurityHelpers.IsAreaAdministrator(Session, parent.AreaId))
                    {
                        pnlView.Visible = false;
                        imgHeaderGraphicView.Visible = false;
                        pnlEdit.Visible = true;
                        tbHeaderGraphicEdit.Visible = true;
                        pnlTopGraphic.CssClass = "top_graphic_edit";

                        //load the content templates and set the dropdown
                        LoadContentTemplates(string.Empty);

                        //load the appropriate page layout control (based on the ContentTemplate property)
                        IPageLayout layout = (IPageLayout)this.Page.LoadControl("~/ContentTemplates/" + ddlPageLayout.Items[0].Value);
                        ((UserControl)layout).ID = "pageLayoutControl";
                        // With string.Empty passed to LoadContentTemplates nothing is preselected,
                        // so the dropdown's default is its first item, the same template loaded
                        // here; no sections are loaded because the page does not exist yet.
                        phPageLayoutControlEdit.Controls.Add((UserControl)layout);
                        layout.PageMode = _pageMode;
                    }
                    else
                    {
                        pnlSecurityError.Visible = true;
                        pnlPageContent.Visible = false;
                    }

                }

            }

        }
        
        /// <summary>
        /// Saved state is a two-element array: element 0 holds the template file name relative to
        /// its folder, the control ID and the page mode, and element 1 holds the base view state.
        /// For example, "~/ContentTemplates/OneColumn.ascx" with folder "~/ContentTemplates/" is
        /// stored as "OneColumn.ascx".
        /// </summary>
        protected override object SaveViewState()
        {
            object[] state = new object[2];

            string[] controlState = new string[3];
            // In View mode, or when the edit placeholder is empty, the file name and ID stay null,
            // which tells LoadViewState not to rebuild anything.
            if ((_pageMode == ContentPageMode.Add || _pageMode == ContentPageMode.Edit) && phPageLayoutControlEdit.Controls.Count > 0)
            {
                controlState[0] = ((UserControl)phPageLayoutControlEdit.Controls[0]).AppRelativeVirtualPath.Replace(((UserControl)phPageLayoutControlEdit.Controls[0]).AppRelativeTemplateSourceDirectory, "");
                controlState[1] = phPageLayoutControlEdit.Controls[0].ID;
            }
            // The mode is recorded in every case so the rebuilt control gets the mode it had
            // before.
            controlState[2] = _pageMode.ToString();

            state[0] = controlState;
            state[1] = base.SaveViewState();

            return state;
        }

        protected override void LoadViewState(object savedState)
        {
            // Only the shape written by SaveViewState is unpacked; any other state goes straight
            // to the base class.
            if (savedState is object[] && ((object[])savedState).Length == 2 && ((object[])savedState)[0] is string[])
            {
                object[] state = (object[])savedState;
                string[] controlState = (string[])state[0];

                if (controlState.Length == 3)
                {
                    string fileName = controlState[0];
                    string controlId = controlState[1];
                    // Parses the name produced by _pageMode.ToString() back into the enum.
                    ContentPageMode pageMode = (ContentPageMode)Enum.Parse(typeof(ContentPageMode), controlState[2]);

                    if (!string.IsNullOrEmpty(fileName) && !string.IsNullOrEmpty(controlId))
                    {
                        // Rebuilding the control here puts it back in the tree before
                        // base.LoadViewState, Page_Load and the event handlers run, so its saved
                        // state and posted values can reach it.
                        IPageLayout layout = (IPageLayout)this.Page.LoadControl("~/ContentTemplates/" + controlState[0]);
                        phPageLayoutControlEdit.Controls.Add((UserControl)layout);
                        ((UserControl)layout).ID = controlState[1];
                        ((IPageLayout)phPageLayoutControlEdit.Controls[0]).PageMode = pageMode;
                    }
                }

                // The base state is restored only after the dynamic control is back in the
                // placeholder.
                base.LoadViewState(state[1]);
            }
            else
            {
                base.LoadViewState(savedState);
            }
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// For example, ?page_mode=Edit&amp;page_id=5 gives Edit mode with _pageId "5", and
        /// ?page_mode=other leaves View mode.
        /// </summary>
        private void LoadParams()
        {
            //mode is required
            if (!string.IsNullOrEmpty(Request.QueryString["page_mode"]))
            {
                if (Request.QueryString["page_mode"].ToUpper() == "ADD")
                {
                    _pageMode = ContentPageMode.Add;
                }
                else if (Request.QueryString["page_mode"].ToUpper() == "EDIT")
                {
                    _pageMode = ContentPageMode.Edit;
                }
            }

            //page id is required for edit and view
            if (!string.IsNullOrEmpty(Request.QueryString["page_id"]))
            {
                _pageId = Request.QueryString["page_id"];
            }
            else
            {
                // A missing page_id falls back to the configured default in every mode, so Edit
                // with no id still targets the default page.
                _pageId = ConfigurationManager.AppSettings["DefaultPageId"];
            }

            //parent id is required for add
            if (!string.IsNullOrEmpty(Request.QueryString["parent_id"]))
            {
                _parentId = Request.QueryString["parent_id"];
            }
        }

        /// <summary>
        /// Builds the layout dropdown by scanning the executing assembly for types in the
        /// RalvoLio.ContentTemplates namespace that carry exactly one PageLayoutInfo attribute.
        /// Each item shows DisplayName and has TemplateName as its value, which is later used as
        /// the .ascx file name. Items follow GetTypes order, and a case-insensitive match against
        /// currentTemplateName selects one; string.Empty matches none.
        /// </summary>
        private void LoadContentTemplates(string currentTemplateName)
        {
            System.Reflection.Assembly selfRef = System.Reflection.Assembly.GetExecutingAssembly();
            foreach (Type t in selfRef.GetTypes())
            {
                if (t.Namespace == "RalvoLio.ContentTemplates")
                {
                    MemberInfo info = t;
                    object[] attributes = info.GetCustomAttributes(typeof(Attributes.PageLayoutInfo), false);
                    if (attributes.Length == 1)
                    {
                        Attributes.PageLayoutInfo attribute = (Attributes.PageLayoutInfo)attributes[0];
                        ListItem item = new ListItem(attribute.DisplayName, attribute.TemplateName);
                        if (currentTemplateName.ToUpper() == attribute.TemplateName.ToUpper())
                        {
                            item.Selected = true;
                        }
                        ddlPageLayout.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the src of the first self-closing img tag with the web root removed. "&lt;img
        /// src=\"/site/Images/a.jpg\" /&gt;" with root "/site" gives "/Images/a.jpg". An img
        /// without "/&gt;" or with an empty src gives null.
        /// </summary>
        private string ParseTopGraphicPath(string markup)
        {
            Match m = Regex.Match(markup, "<img[^>]*src=\"(?<IMG_SRC>[^\"]*)\"[^>]*?/>");
            if (string.IsNullOrEmpty(m.Groups["IMG_SRC"].Value)) { return null; }
            // string.Replace throws when asked to replace an empty string, so an empty web root
            // skips the Replace.
            if (Helpers.UrlHelpers.GetWebRoot(Request).Length > 0)
            {
                return m.Groups["IMG_SRC"].Value.Replace(Helpers.UrlHelpers.GetWebRoot(Request), "");
            }
            return m.Groups["IMG_SRC"].Value;
        }

        /// <summary>
        /// Resolves the header image URL from the page's own path, then the area's top-level page,
        /// then /Images/topgraphic_home.jpg, always prefixed with the web root.
        /// </summary>
        private string GetTopGraphicPath(ContentPage currentPage)
        {
            if (!string.IsNullOrEmpty(currentPage.TopGraphicPath))
            {
                return Helpers.UrlHelpers.GetWebRoot(Request) + currentPage.TopGraphicPath;
            }

            // The area's top-level page is the one in the same area whose ParentId is null;
            // ExecuteSingle yields one page or null.
            ContentPage topLevelPage = DB.Select()
                                        .From(Tables.ContentPage)
                                        .Where(ContentPage.AreaIdColumn)
                                            .IsEqualTo(currentPage.AreaId)
                                                .And(ContentPage.ParentIdColumn)
                                            .IsNull()
                                        .ExecuteSingle<ContentPage>();
            if (topLevelPage == null)
            {
                return Helpers.UrlHelpers.GetWebRoot(Request) + "/Images/topgraphic_home.jpg";
            }

            if (!string.IsNullOrEmpty(topLevelPage.TopGraphicPath))
            {
                return Helpers.UrlHelpers.GetWebRoot(Request) + topLevelPage.TopGraphicPath;
            }
            return Helpers.UrlHelpers.GetWebRoot(Request) + "/Images/topgraphic_home.jpg";
        }

        /// <summary>
        /// Same fallback order as GetTopGraphicPath: the page's own footer, then the area's
        /// top-level page, then the default footer file. The footer is raw markup placed into
        /// ltrFooter.
        /// </summary>
        private string GetFooterContent(ContentPage currentPage)
        {
            if (!string.IsNullOrEmpty(currentPage.FooterContent))
            {
                return currentPage.FooterContent;
            }
            
            ContentPage topLevelPage = DB.Select()
                                        .From(Tables.ContentPage)
                                        .Where(ContentPage.AreaIdColumn)
                                            .IsEqualTo(currentPage.AreaId)
                                                .And(ContentPage.ParentIdColumn)
                                            .IsNull()
                                        .ExecuteSingle<ContentPage>();
            if (topLevelPage == null)
            {
                return LoadDefaultFooter();
            }

            if (!string.IsNullOrEmpty(topLevelPage.FooterContent))
            {
                return topLevelPage.FooterContent;
            }
            return LoadDefaultFooter();
        }

        /// <summary>
        /// Reads ~/Includes/DefaultFooter.html from disk on each call.
        /// </summary>
        private string LoadDefaultFooter()
        {
            string footerContent = string.Empty;
            using (StreamReader sr = File.OpenText(Server.MapPath("~/Includes/DefaultFooter.html")))
            {
                footerContent = sr.ReadToEnd();
            }
            return footerContent;
        }

        #endregion

        #region Control Event Handlers
        
        /// <summary>
        /// Swaps the edit layout for the chosen template under the same ID. In Edit mode the
        /// sections saved in the database are reloaded into it, not unsaved edits; in Add mode it
        /// starts empty.
        /// </summary>
        protected void ddlPageLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            string templateFileName = ddlPageLayout.SelectedValue;
            IPageLayout layout = (IPageLayout)this.Page.LoadControl("~/ContentTemplates/" + templateFileName);
            ((UserControl)layout).ID = "pageLayoutControl";
            layout.PageMode = _pageMode;

            //when in edit mode, we need to preserve existing content
            if (_pageMode == ContentPageMode.Edit )
            {
                ContentPageSectionCollection contentSections = DB.Select()
                                                                    .From(Tables.ContentPageSection)
                                                                    .Where(ContentPageSection.PageIdColumn)
                                                                        .IsEqualTo(_pageId)
                                                                    .ExecuteAsCollection<ContentPageSectionCollection>();
                Dictionary<string, string> contentSectionList = new Dictionary<string, string>();
                foreach (ContentPageSection section in contentSections)
                {
                    contentSectionList.Add(section.SectionName, section.SectionContent);
                }
                layout.LoadContentSections(contentSectionList);
            }
            
            // Clearing first removes the control LoadViewState rebuilt, keeping the new one at
            // index 0 where SaveViewState and btnSavePage_Click look for it.
            phPageLayoutControlEdit.Controls.Clear();
            phPageLayoutControlEdit.Controls.Add((UserControl)layout);
        }

        /// <summary>
        /// Only Add and Edit modes are handled; a postback in View mode saves nothing.
        /// </summary>
        protected void btnSavePage_Click(object sender, EventArgs e)
        {
            //page add
            if (_pageMode == ContentPageMode.Add)
            {
                //get the newly added page's area info
                ContentPage parent = ContentPage.FetchByID(_parentId);

                //determine if user has permissions to add the page
                if (!(Helpers.SecurityHelpers.IsSystemAdministrator(Session) || Helpers.SecurityHelpers.IsAreaAdministrator(Session, parent.AreaId)))
                {
                    pnlSecurityError.Visible = true;
                    pnlPageContent.Visible = false;
                    return;
                }

                //get the new page's position within the area
                int position = DB.Select(SubSonic.Aggregate.Max(ContentPage.Columns.Position))
                        .From(Tables.ContentPage)
                        .Where(ContentPage.Columns.ParentId)
                            .IsEqualTo(parent.Id)
                        .ExecuteScalar<int>();

                //prepare the new page
                ContentPage page = new ContentPage();
                page.AreaId = parent.AreaId;
                page.ParentId = parent.Id;
                // The template file name is derived from whichever control sits in the
                // placeholder, so a layout change made with the dropdown is what gets stored.
                page.ContentTemplate = ((UserControl)phPageLayoutControlEdit.Controls[0]).AppRelativeVirtualPath.Replace(((UserControl)phPageLayoutControlEdit.Controls[0]).AppRelativeTemplateSourceDirectory, "");
                page.Title = this.tbTitle.Text;
                // Converts the header text box markup back into a root-relative path; null when it
                // holds no img tag.
                page.TopGraphicPath = ParseTopGraphicPath(tbHeaderGraphicEdit.Text);
                if (string.IsNullOrEmpty(tbFooterEdit.Text))
                {
                    // An empty footer is stored as null so GetFooterContent falls back to the area
                    // footer or the default footer.
                    page.FooterContent = null;
                }
                else
                {
                    page.FooterContent = tbFooterEdit.Text;
                }
                // The new page goes after its siblings: if the highest sibling Position is 3, the
                // page gets 4.
                page.Position = position + 1;
                // The page is saved before its sections so page.Id exists for their PageId.
                page.Save();

                //add the new content sections to the db
                Dictionary<string, string> content = ((IPageLayout)phPageLayoutControlEdit.Controls[0]).SaveContentSections();
                // In Add mode every section the layout returns is inserted as a new row.
                foreach (string key in content.Keys)
                {
                    ContentPageSection section = new ContentPageSection();
                    section.PageId = page.Id;
                    section.SectionName = key;
                    section.SectionContent = content[key];
                    section.Save();
                }

                //if the save was a success, redirect the user to the new page
                if (!page.IsDirty)
                {
                    Response.Redirect(Helpers.UrlHelpers.GetWebRoot(Request) + "/Default.aspx?page_id=" + page.Id);
                }
            }
            
            //page edit
            if (_pageMode == ContentPageMode.Edit)
            {
                //update the content in question
                ContentPage page = ContentPage.FetchByID(_pageId);

                //determine if user has permissions to edit the page
                if (!(Helpers.SecurityHelpers.IsSystemAdministrator(Session) || Helpers.SecurityHelpers.IsAreaAdministrator(Session, page.AreaId)))
                {
                    pnlSecurityError.Visible = true;
                    pnlPageContent.Visible = false;
                    return;
                }

                page.ContentTemplate = ((UserControl)phPageLayoutControlEdit.Controls[0]).AppRelativeVirtualPath.Replace(((UserControl)phPageLayoutControlEdit.Controls[0]).AppRelativeTemplateSourceDirectory, "");
                page.Title = this.tbTitle.Text;
                page.TopGraphicPath = ParseTopGraphicPath(tbHeaderGraphicEdit.Text);
                if (string.IsNullOrEmpty(tbFooterEdit.Text))
                {
                    page.FooterContent = null;
                }
                else
                {
                    page.FooterContent = tbFooterEdit.Text;
                }
                page.Save();

                //update the new content sections
                Dictionary<string, string> content = ((IPageLayout)phPageLayoutControlEdit.Controls[0]).SaveContentSections();
                // Existing sections are fetched so each returned section can update a matching row
                // instead of adding a duplicate.
                ContentPageSectionCollection existingContent = DB.Select()
                                                                    .From(Tables.ContentPageSection)
                                                                    .Where(ContentPageSection.Columns.PageId)
                                                                        .IsEqualTo(page.Id)
                                                                    .ExecuteAsCollection<ContentPageSectionCollection>();
                // Names are matched exactly and case-sensitively; a match is updated, an unmatched
                // name is inserted, and rows whose names the layout no longer returns are kept.
                foreach (string key in content.Keys)
                {
                    bool found = false;
                    foreach (ContentPageSection section in existingContent)
                    {
                        if (section.SectionName == key)
                        {
                            found = true;
                            section.SectionContent = content[key];
                            section.Save();
                        }
                    }

                    if (!found)
                    {
                        ContentPageSection section = new ContentPageSection();
                        section.PageId = page.Id;
                        section.SectionName = key;
                        section.SectionContent = content[key];
                        section.Save();
                    }
                }

                // As in Add mode, the redirect to view mode happens only when the page reports no
                // unsaved changes.
                if (!page.IsDirty)
                {
                    Response.Redirect(Helpers.UrlHelpers.GetWebRoot(Request) + "/Default.aspx?page_id=" + page.Id);
                }
            }
        }

        #endregion

        protected Panel pnlTopGraphic;
        protected Image imgHeaderGraphicView;
        protected TextBox tbHeaderGraphicEdit;
        protected Panel pnlSecurityError;
        protected Panel pnlPageContent;
        protected Panel pnlView;
        protected Literal ltrPageTitle;
        protected HyperLink hlEditPage;
        protected SearchBox searchBox;
        protected PlaceHolder phPageLayoutControlView;
        protected Literal ltrFooter;
        protected Panel pnlEdit;
        protected TextBox tbTitle;
        protected DropDownList ddlPageLayout;
        protected PlaceHolder phPageLayoutControlEdit;
        protected TextBox tbFooterEdit;
        protected Button btnSavePage;

        public string GetWebRoot()
        {
            return Helpers.UrlHelpers.GetWebRoot(Request);
        }
    }
}
