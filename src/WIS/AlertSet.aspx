<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AlertSet.aspx.cs" Inherits="ALSAREL.Site.WIS.AlertSet" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>异常设置</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button ID="btnFlow" runat="server" Text="处理流程" Handler="doFlow()" />
        <ext:GridPanel ID="GridPanel" runat="server" Title="异常类型">
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
                <ext:ModelField runat="server" Name="alert_id" />
                <ext:ModelField runat="server" Name="alert_type" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="alert_id" Text="编号" />
            <ext:Column runat="server" DataIndex="alert_type" Text="异常名称" />
            <ext:ImageCommandColumn ID="colDelete" runat="server" Text="删除" />
            <ext:GridView ID="GridView" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        function refresh() { reload('Store'); }
        function doAdd() { popup('CreateAlert.aspx?flag=0&alertid='); }
        function doEdit() { var r = selectedRecord(); if (r) popup('CreateAlert.aspx?flag=1&alertid=' + r.alert_id); }
        function doDelete() { var r = selectedRecord(); if (r && confirm('确定删除该异常及其处理流程？')) App.direct.DeleteAlert(String(r.alert_id)).then(refresh); }
        function doFlow() { var r = selectedRecord(); if (r) popup('SetAlertProcess.aspx?alertid=' + r.alert_id + '&alerttype=' + encodeURIComponent(r.alert_type)); }
    </script>
</body>
</html>
