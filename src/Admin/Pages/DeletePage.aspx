<%@ Page Language="C#" MasterPageFile="~/MasterPages/Admin.Master" Inherits="RalvoLio.Admin.Pages.DeletePage" %>
<asp:Content ContentPlaceHolderID="pageBodyContentPlaceHolder" runat="server">
    <asp:Panel ID="pnlSecurityError" runat="server" Visible="false" CssClass="security_error">You do not have the rights to do this.</asp:Panel>
    <asp:Panel ID="pnlPageContent" runat="server">
        <asp:Panel ID="pnlPageTreeDelete" runat="server" Visible="false">
            <h1>Delete the page <asp:Literal ID="ltrPageTitleTree" runat="server" /> and its sub-pages?</h1>
            <asp:RadioButtonList ID="rblOptions" runat="server">
                <asp:ListItem Value="ALL">Delete the sub-pages too</asp:ListItem>
                <asp:ListItem Value="PARENT" Selected="True">Move the sub-pages up to this page's parent</asp:ListItem>
            </asp:RadioButtonList>
        </asp:Panel>
        <asp:Panel ID="pnlSinglePageDelete" runat="server" Visible="false">
            <h1>Delete the page <asp:Literal ID="ltrPageTitleSingle" runat="server" />?</h1>
        </asp:Panel>
        <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
    </asp:Panel>
</asp:Content>
