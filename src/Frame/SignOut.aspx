<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SignOut.aspx.cs" Inherits="ALSAREL.Site.Frame.SignOut" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>退出</title></head>
<body>
    <form id="form1" runat="server">
        <p>您已退出系统。<a href="Login.aspx">重新登录</a></p>
    </form>
</body>
</html>
