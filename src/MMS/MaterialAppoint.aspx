<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialAppoint.aspx.cs" Inherits="ALSAREL.Site.MMS.MaterialAppoint" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>物料预约</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidMenuID" runat="server" />
        <ext:TreePanel ID="tpnlUnAppointTask" runat="server" Title="未预约任务">
            <ext:Button ID="Button2" runat="server" Text="刷新" Handler="refreshTrees({tpnlUnAppointTask:'RefreshUnAcceptTree'})" />
            <ext:Button ID="btnAppoint" runat="server" Text="预约" Handler="treeAction('tpnlUnAppointTask','AcceptTask',both)" />
            <ext:Button ID="btnDetail" runat="server" Text="预约明细" Handler="detail('tpnlUnAppointTask',1)" />
        </ext:TreePanel>
        <ext:TreePanel ID="tpnlAppointTask" runat="server" Title="已预约任务">
            <ext:Button ID="Button3" runat="server" Text="刷新" Handler="refreshTrees({tpnlAppointTask:'RefreshAcceptTree'})" />
            <ext:Button ID="Button4" runat="server" Text="全部刷新" Handler="refreshTrees(both)" />
            <ext:Button ID="btnUnAppoint" runat="server" Text="撤销预约" Handler="treeAction('tpnlAppointTask','UnAcceptTask',both)" />
            <ext:Button ID="btnView" runat="server" Text="查看明细" Handler="detail('tpnlAppointTask',0)" />
        </ext:TreePanel>
        <iframe id="popup" style="width:100%;height:500px;border:0;display:none"></iframe>
    </form>
    <script src="../MKM/mkm.js"></script>
    <script src="mms.js"></script>
    <script>
        var both = { tpnlUnAppointTask: 'RefreshUnAcceptTree', tpnlAppointTask: 'RefreshAcceptTree' };
        refreshTrees({ tpnlAppointTask: 'RefreshAcceptTree' });
        function detail(treeId, mode) { var ids = checkedIds(treeId); if (ids) popup('MaterialAppointDetail.aspx?MODE=' + mode + '&ID=' + encodeURIComponent(ids)); else alert('请勾选任务'); }
        function onPopupClosed() { refreshTrees(both); }
    </script>
</body>
</html>
