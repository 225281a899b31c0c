<%@ Page Language="C#" MasterPageFile="~/MasterPages/Admin.Master" Inherits="RalvoLio.Admin.Areas.Add" %>
<asp:Content ContentPlaceHolderID="pageBodyContentPlaceHolder" runat="server">
    <asp:Panel ID="pnlSecurityError" runat="server" Visible="false" CssClass="security_error">You do not have the rights to do this.</asp:Panel>
    <asp:Panel ID="pnlPageContent" runat="server">
        <h1>Add an area</h1>
        <asp:ValidationSummary ID="vsErrorMessage" runat="server" />
        <p>Title: <asp:TextBox ID="tbTitle" runat="server" Columns="60" />
            <asp:RequiredFieldValidator ID="rfvTitle" runat="server" ControlToValidate="tbTitle" ErrorMessage="Title is required." Text="*" /></p>
        <table>
            <tr><th>People</th><th></th><th>Administrators</th></tr>
            <tr>
                <td><asp:ListBox ID="lbPeople" runat="server" Rows="8" /></td>
                <td>
                    <asp:Button ID="btnGrant" runat="server" Text="Grant &gt;" OnClick="btnGrant_Click" CausesValidation="false" /><br />
                    <asp:Button ID="btnRevoke" runat="server" Text="&lt; Revoke" OnClick="btnRevoke_Click" CausesValidation="false" />
                </td>
                <td><asp:ListBox ID="lbAdministrators" runat="server" Rows="8" /></td>
            </tr>
        </table>
        <asp:Button ID="btnAddArea" runat="server" Text="Save" OnClick="btnAddArea_Click" />
    </asp:Panel>
</asp:Content>
