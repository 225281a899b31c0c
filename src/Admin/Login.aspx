<%@ Page Language="C#" MasterPageFile="~/MasterPages/Admin.Master" Inherits="RalvoLio.Admin.Login" %>
<asp:Content ContentPlaceHolderID="pageBodyContentPlaceHolder" runat="server">
    <h1>Log in</h1>
    <asp:Label ID="lblErrorMessage" runat="server" CssClass="error" />
    <asp:ValidationSummary ID="vsErrorMessage" runat="server" />
    <p>Login: <asp:TextBox ID="tbLogin" runat="server" />
        <asp:RequiredFieldValidator ID="rfvLogin" runat="server" ControlToValidate="tbLogin" ErrorMessage="Login is required." Text="*" /></p>
    <p>Password: <asp:TextBox ID="tbPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="tbPassword" ErrorMessage="Password is required." Text="*" /></p>
    <asp:Button ID="btnLogin" runat="server" Text="Log in" OnClick="btnLogin_Click" />
</asp:Content>
