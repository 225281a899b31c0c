<%@ Page Language="C#" MasterPageFile="~/MasterPages/Admin.Master" Inherits="RalvoLio.Admin.Areas.List" %>
<asp:Content ContentPlaceHolderID="pageBodyContentPlaceHolder" runat="server">
    <h1>Areas</h1>
    <p><a href="<%= GetWebRoot() %>/Admin/Areas/Add.aspx">Add an area</a></p>
    <asp:HiddenField ID="areaPositions" runat="server" />
    <ul class="sortable_list">
        <asp:Repeater ID="rptAreasList" runat="server">
            <ItemTemplate>
                <li id="item_<%# Eval("Id") %>">
                    <%# UpDownControlMarkup(Container.ItemIndex, Eval("Id")) %>
                    <a href="<%# GetWebRoot() %>/Default.aspx?page_id=<%# Eval("PageId") %>"><%# HttpUtility.HtmlEncode(Eval("Title").ToString()) %></a>
                    <a href="<%# GetWebRoot() %>/Admin/Areas/Edit.aspx?area_id=<%# Eval("Id") %>">Edit</a>
                    <a href="<%# GetWebRoot() %>/Admin/Areas/Delete.aspx?area_id=<%# Eval("Id") %>">Delete</a>
                </li>
            </ItemTemplate>
        </asp:Repeater>
    </ul>
</asp:Content>
