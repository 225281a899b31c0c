<%@ Control Language="C#" Inherits="RalvoLio.ContentTemplates.TwoColumn" %>
<asp:Panel ID="pnlView" runat="server">
    <div class="column"><asp:Literal ID="columnOneView" runat="server" /></div>
    <div class="column"><asp:Literal ID="columnTwoView" runat="server" /></div>
</asp:Panel>
<asp:Panel ID="pnlEdit" runat="server">
    <asp:TextBox ID="tbColumnOne" runat="server" TextMode="MultiLine" Rows="12" Columns="40" />
    <asp:TextBox ID="tbColumnTwo" runat="server" TextMode="MultiLine" Rows="12" Columns="40" />
</asp:Panel>
