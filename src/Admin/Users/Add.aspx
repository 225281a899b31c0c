<%@ Page Language="C#" MasterPageFile="~/MasterPages/Admin.Master" Inherits="RalvoLio.Admin.Users.Add" %>
<asp:Content ContentPlaceHolderID="pageBodyContentPlaceHolder" runat="server">
    <asp:Panel ID="pnlSecurityError" runat="server" Visible="false" CssClass="security_error">You do not have the rights to do this.</asp:Panel>
    <asp:Panel ID="pnlPageContent" runat="server">
        <h1>Add a user</h1>
        <asp:ValidationSummary ID="vsErrorMessage" runat="server" />
        <p>Login: <asp:TextBox ID="tbLogin" runat="server" />
            <asp:RequiredFieldValidator ID="rfvLogin" runat="server" ControlToValidate="tbLogin" ErrorMessage="Login is required." Text="*" />
            <asp:CustomValidator ID="cvLoginExists" runat="server" ControlToValidate="tbLogin" OnServerValidate="LoginExistsCheck" ErrorMessage="This login already exists." Text="*" /></p>
        <p>Display name: <asp:TextBox ID="tbDisplayName" runat="server" />
            <asp:RequiredFieldValidator ID="rfvDisplayName" runat="server" ControlToValidate="tbDisplayName" ErrorMessage="Display name is required." Text="*" /></p>
        <p><asp:CheckBox ID="cbIsSystemAdmin" runat="server" Text="System administrator" /></p>
        <asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
    </asp:Panel>
</asp:Content>
