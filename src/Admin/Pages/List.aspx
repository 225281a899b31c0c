<%@ Page Language="C#" MasterPageFile="~/MasterPages/Admin.Master" Inherits="RalvoLio.Admin.Pages.List" %>
<asp:Content ContentPlaceHolderID="pageBodyContentPlaceHolder" runat="server">
    <asp:Panel ID="pnlSecurityError" runat="server" Visible="false" CssClass="security_error">You do not have the rights to do this.</asp:Panel>
    <asp:Panel ID="pnlPageContent" runat="server">
        <h1>Sub-pages</h1>
        <asp:HiddenField ID="pagePositions" runat="server" />
        <ul class="sortable_list">
            <asp:Repeater ID="rptPagesList" runat="server">
                <ItemTemplate>
                    <li id="item_<%# Eval("Id") %>">
                        <%# UpDownControlMarkup(Container.ItemIndex, Eval("Id")) %>
                        <a href="<%# GetWebRoot() %>/Default.aspx?page_id=<%# Eval("Id") %>"><%# HttpUtility.HtmlEncode(Eval("Title").ToString()) %></a>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
    </asp:Panel>
</asp:Content>
