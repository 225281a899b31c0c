<%@ Control Language="C#" Inherits="RalvoLio.Controls.LeftMenu" %>
<ul class="left_menu"><asp:Literal ID="ltrMenuItems" runat="server" /></ul>
