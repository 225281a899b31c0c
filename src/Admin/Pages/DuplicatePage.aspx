<%@ Page Language="C#" MasterPageFile="~/MasterPages/Admin.Master" Inherits="RalvoLio.Admin.Pages.DuplicatePage" %>
<asp:Content ContentPlaceHolderID="pageBodyContentPlaceHolder" runat="server">
    <asp:Panel ID="pnlSecurityError" runat="server" Visible="false" CssClass="security_error">You do not have the rights to do this.</asp:Panel>
    <asp:Panel ID="pnlPageContent" runat="server">Duplicating the page.</asp:Panel>
</asp:Content>
