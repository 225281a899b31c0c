<%@ Page Language="C#" MasterPageFile="~/MasterPages/Admin.Master" %>
<asp:Content ContentPlaceHolderID="pageBodyContentPlaceHolder" runat="server">
    <h1>Users</h1>
    <p><a href="Add.aspx">Add a user</a></p>
    <asp:ObjectDataSource ID="odsUsers" runat="server" TypeName="RalvoLio.Data.UserController" SelectMethod="FetchAll" />
    <asp:GridView ID="gvUsers" runat="server" DataSourceID="odsUsers" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="Login" HeaderText="Login" />
            <asp:BoundField DataField="DisplayName" HeaderText="Display name" />
            <asp:CheckBoxField DataField="IsSystemAdministrator" HeaderText="System administrator" />
            <asp:HyperLinkField Text="Delete" DataNavigateUrlFields="Id" DataNavigateUrlFormatString="Delete.aspx?user_id={0}" />
        </Columns>
    </asp:GridView>
</asp:Content>
