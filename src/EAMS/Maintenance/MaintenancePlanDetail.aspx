<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaintenancePlanDetail.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.MaintenancePlanDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>保养计划设备</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:GridPanel ID="gpnlPlanDetail" runat="server" Title="部门设备（点击行选入计划）">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" Handler="document.forms[0].elements['hdnJson'].value = JSON.stringify(selected())" />
                <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="if (window.parent.App && window.parent.App.topWindow) window.parent.App.topWindow.close();" />
            </ext:Toolbar>
            <ext:Store ID="srePlanDetail" runat="server" OnReadData="LoadPlanDetail" />
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:DateColumn runat="server" DataIndex="PLAN_START" Text="计划保养开始" Format="yyyy-MM-dd" />
            <ext:DateColumn runat="server" DataIndex="PLAN_END" Text="计划保养结束" Format="yyyy-MM-dd" />
            <ext:DateColumn runat="server" DataIndex="LAST_START" Text="上次保养开始" Format="yyyy-MM-dd" />
            <ext:DateColumn runat="server" DataIndex="LAST_END" Text="上次保养结束" Format="yyyy-MM-dd" />
            <ext:CheckboxSelectionModel runat="server" Mode="Multi" />
        </ext:GridPanel>
    </form>
    <script>
        function selected() { return [].map.call(document.querySelectorAll('#gpnlPlanDetail tr.x-selected[data-record]'), function (t) { var r = JSON.parse(t.dataset.record); delete r.FLAG; return r; }); }
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('#gpnlPlanDetail tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
    </script>
</body>
</html>
