<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="ALSAREL.Site.Frame.Login" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>系统登录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <asp:Image ID="imgLogo" runat="server" AlternateText="ALSAREL" />
        <ext:FormPanel ID="FormPanel1" runat="server" Title="用户登录">
            <ext:SelectBox ID="sbxUserType" runat="server" FieldLabel="登录方式">
                <ext:ListItem Text="用户登录" Value="0" runat="server" />
            </ext:SelectBox>
            <ext:TextField ID="txtUserName" runat="server" FieldLabel="用户名" />
            <ext:TextField ID="txtPassword" runat="server" FieldLabel="密码" InputType="Password" />
            <ext:Checkbox ID="cbxRemember" runat="server" BoxLabel="记住密码" />
            <ext:Button ID="btnSubmit" runat="server" Text="登录" OnDirectClick="btnSubmit_Click" />
            <ext:Button ID="btnRegister" runat="server" Text="注册" Hidden="true"
                Handler="document.getElementById('winDetailSelect').style.display=''" />
        </ext:FormPanel>
        <ext:Window ID="winDetailSelect" runat="server" Title="软件注册" Hidden="true">
            <ext:FormPanel ID="FormPanel5" runat="server">
                <ext:TextField ID="txtGrant" runat="server" FieldLabel="授权码" Hidden="true" />
                <ext:Button ID="Button1" runat="server" Text="注册" Handler="App.direct.Unnamed_Event()" />
            </ext:FormPanel>
        </ext:Window>
    </form>
</body>
</html>
