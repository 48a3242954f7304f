<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="ALSAREL.Site.WIS_WPC.login" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>车间终端登录</title></head>
<body>
    <form id="loginform" runat="server">
        <p><asp:LinkButton ID="lbtCard" runat="server" Text="卡号" OnClick="card_Click" />
            <asp:TextBox ID="cardnumber" runat="server" />
            <asp:Button ID="cardlogin" runat="server" Text="刷卡登录" OnClick="cardlogin_Click" /></p>
        <p><asp:LinkButton ID="lbtUser" runat="server" Text="账号" OnClick="user_Click" />
            <asp:TextBox ID="username" runat="server" /></p>
        <p><asp:LinkButton ID="lbtPass" runat="server" Text="密码" OnClick="pass_Click" />
            <asp:TextBox ID="password" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="Btnlogin" runat="server" Text="登录" OnClick="login_Click" />
            <asp:Button ID="exit" runat="server" Text="退出" OnClick="exit_Click" /></p>
    </form>
</body>
</html>
