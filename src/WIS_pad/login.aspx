<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="ALSAREL.Site.WIS_pad.login" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>平板登录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <input id="username" runat="server" type="text" placeholder="用户名" />
        <input id="password" runat="server" type="password" placeholder="密码" />
        <ext:Button ID="btnLogin" runat="server" Text="登录" OnClick="Login_Click" />
    </form>

</body>
</html>
