<%@ Page Language="C#" Inherits="RalvoLio.Admin.Logout" %>
