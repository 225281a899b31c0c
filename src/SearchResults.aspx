<%@ Page Language="C#" MasterPageFile="~/MasterPages/Main.master" Inherits="RalvoLio.SearchResults" %>
<asp:Content ContentPlaceHolderID="pageBodyContentPlaceHolder" runat="server">
    <h1>Search results for "<asp:Literal ID="ltrSearchText" runat="server" />"</h1>
    <asp:Panel ID="pnlResults" runat="server">
        <asp:Repeater ID="rptResults" runat="server">
            <ItemTemplate>
                <div class="search_result">
                    <a href="<%# GetWebRoot() %>/Default.aspx?page_id=<%# Eval("Id") %>"><%# HttpUtility.HtmlEncode(Eval("Title").ToString()) %></a>
                    <p><%# GetPageSummaryText(Eval("Text")) %></p>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </asp:Panel>
    <asp:Panel ID="pnlNoResults" runat="server" Visible="false">No page matches the search.</asp:Panel>
</asp:Content>
