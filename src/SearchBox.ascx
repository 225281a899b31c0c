<%@ Control Language="C#" Inherits="RalvoLio.SearchBox" %>
<div class="search_box">
    <asp:TextBox ID="tbSearchText" runat="server" />
    <asp:Button ID="btnExecuteSearch" runat="server" Text="Search" OnClick="btnSubmit_Click" CausesValidation="false" />
</div>
