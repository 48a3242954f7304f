<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupOfRole.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.GroupManagement.GroupOfRole" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>用户组角色</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="GroupID" runat="server" />
        <ext:TreePanel ID="GroupOfRoleTree" runat="server" Title="用户组的角色" />
        <ext:Button ID="btnSaveGroupRole" runat="server" Text="保存" OnDirectClick="btnSaveGroupRole_Click" />
        <ext:Button ID="btnCancel" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
    </form>
</body>
</html>
