<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManufactureOrder.aspx.cs" Inherits="ALSAREL.Site.MMS.ManufactureOrder" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>任务接受</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:TreePanel ID="tpnlUnAcceptTask" runat="server" Title="待接受任务">
            <ext:Button ID="Button1" runat="server" Text="刷新" Handler="refreshTrees({tpnlUnAcceptTask:'RefreshUnAcceptTree'})" />
            <ext:Button ID="btnAppoint" runat="server" Text="接受" Handler="treeAction('tpnlUnAcceptTask','AcceptTask',both)" />
        </ext:TreePanel>
        <ext:TreePanel ID="tpnlAcceptTask" runat="server" Title="已接受任务">
            <ext:Button ID="Button2" runat="server" Text="刷新" Handler="refreshTrees({tpnlAcceptTask:'RefreshAcceptTree'})" />
            <ext:Button ID="btnUnAppoint" runat="server" Text="取消接受" Handler="treeAction('tpnlAcceptTask','UnAcceptTask',both)" />
            <ext:TreeStore ID="TreeStore1" runat="server" />
            <ext:Model ID="Model2" runat="server" />
        </ext:TreePanel>
    </form>
    <script src="mms.js"></script>
    <script>var both = { tpnlUnAcceptTask: 'RefreshUnAcceptTree', tpnlAcceptTask: 'RefreshAcceptTree' };</script>
</body>
</html>
