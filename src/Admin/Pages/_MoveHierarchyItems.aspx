<%@ Page Language="C#" Inherits="RalvoLio.Admin.Pages._MoveHierarchyItems" %>
<asp:Literal ID="ltrItems" runat="server" />
