<%@ Page Language="C#" MasterPageFile="~/MasterPages/Admin.Master" Inherits="RalvoLio.Admin.Areas.Delete" %>
<asp:Content ContentPlaceHolderID="pageBodyContentPlaceHolder" runat="server">
    <asp:Panel ID="pnlSecurityError" runat="server" Visible="false" CssClass="security_error">You do not have the rights to do this.</asp:Panel>
    <asp:Panel ID="pnlPageContent" runat="server">
        <h1>Delete the area <asp:Label ID="lblAreaTitle" runat="server" />?</h1>
        <asp:Button ID="btnYes" runat="server" Text="Yes" OnClick="btnYes_Click" />
        <asp:Button ID="btnNo" runat="server" Text="No" OnClick="btnNo_Click" />
    </asp:Panel>
</asp:Content>
