<%@ Page Language="C#" MasterPageFile="~/MasterPages/Admin.Master" Inherits="RalvoLio.Admin.Pages.Move" %>
<asp:Content ContentPlaceHolderID="pageBodyContentPlaceHolder" runat="server">
    <asp:Panel ID="pnlSecurityError" runat="server" Visible="false" CssClass="security_error">You do not have the rights to do this.</asp:Panel>
    <asp:Panel ID="pnlPageContent" runat="server">
        <h1>Move the page under...</h1>
        <asp:HiddenField ID="pageToMoveId" runat="server" />
        <div class="site_hierarchy"><asp:Literal ID="ltrSiteHierarchy" runat="server" /></div>
    </asp:Panel>
</asp:Content>
