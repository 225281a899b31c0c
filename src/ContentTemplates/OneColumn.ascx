<%@ Control Language="C#" Inherits="RalvoLio.ContentTemplates.OneColumn" %>
<asp:Panel ID="pnlView" runat="server">
    <div class="column"><asp:Literal ID="columnOneView" runat="server" /></div>
</asp:Panel>
<asp:Panel ID="pnlEdit" runat="server">
    <asp:TextBox ID="tbColumnOne" runat="server" TextMode="MultiLine" Rows="12" Columns="80" />
</asp:Panel>
