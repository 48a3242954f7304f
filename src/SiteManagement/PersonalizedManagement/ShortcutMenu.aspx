<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShortcutMenu.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.PersonalizedManagement.ShortcutMenu" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>快捷菜单</title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
