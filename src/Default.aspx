<%@ Page Language="C#" MasterPageFile="~/MasterPages/Main.master" Inherits="RalvoLio.Default" ValidateRequest="false" %>
<%@ Register TagPrefix="cms" TagName="SearchBox" Src="~/SearchBox.ascx" %>
<asp:Content ContentPlaceHolderID="headerGraphicPlaceHolder" runat="server">
    <asp:Panel ID="pnlTopGraphic" runat="server">
        <asp:Image ID="imgHeaderGraphicView" runat="server" AlternateText="Header graphic" Visible="false" />
        <asp:TextBox ID="tbHeaderGraphicEdit" runat="server" TextMode="MultiLine" Rows="2" Columns="80" Visible="false" />
    </asp:Panel>
</asp:Content>
<asp:Content ContentPlaceHolderID="pageBodyContentPlaceHolder" runat="server">
    <cms:SearchBox ID="searchBox" runat="server" />
    <asp:Panel ID="pnlSecurityError" runat="server" Visible="false" CssClass="security_error">
        You do not have the rights to change this page.
    </asp:Panel>
    <asp:Panel ID="pnlPageContent" runat="server">
        <asp:Panel ID="pnlView" runat="server">
            <h1><asp:Literal ID="ltrPageTitle" runat="server" /></h1>
            <asp:HyperLink ID="hlEditPage" runat="server" Visible="false" Text="Edit this page" />
            <asp:PlaceHolder ID="phPageLayoutControlView" runat="server" />
            <div class="footer"><asp:Literal ID="ltrFooter" runat="server" /></div>
        </asp:Panel>
        <asp:Panel ID="pnlEdit" runat="server" Visible="false">
            <p>Title: <asp:TextBox ID="tbTitle" runat="server" Columns="60" /></p>
            <p>Layout: <asp:DropDownList ID="ddlPageLayout" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPageLayout_SelectedIndexChanged" /></p>
            <asp:PlaceHolder ID="phPageLayoutControlEdit" runat="server" />
            <p>Footer:<br /><asp:TextBox ID="tbFooterEdit" runat="server" TextMode="MultiLine" Rows="3" Columns="80" /></p>
            <asp:Button ID="btnSavePage" runat="server" Text="Save" OnClick="btnSavePage_Click" />
        </asp:Panel>
    </asp:Panel>
</asp:Content>
