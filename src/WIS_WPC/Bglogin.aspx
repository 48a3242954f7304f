<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Bglogin.aspx.cs" Inherits="ALSAREL.Site.WIS_WPC.Bglogin" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>车间终端</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <h3 id="label1" runat="server">当前用户：<%= username %>（<%= usernum %>）</h3>
        <ul>
            <li><a href="PgdReport.aspx">派工单</a></li>
            <li><a href="Wispgdbg.aspx">生产报工</a></li>
            <li><a href="Wisuserbg.aspx">我的报工</a></li>
            <li><a href="Wissecondpg.aspx">二次派工</a></li>
            <li><a href="NoticeHome.aspx">我的通知</a></li>
        </ul>
        <ext:Button ID="btnLogout" runat="server" Text="注销" Handler="App.direct.btnLogout_Click()" />
    </form>
</body>
</html>
