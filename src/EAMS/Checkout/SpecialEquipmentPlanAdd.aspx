<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SpecialEquipmentPlanAdd.aspx.cs" Inherits="ALSAREL.Site.EAMS.Checkout.SpecialEquipmentPlanAdd" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>添加计划明细</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnPlanId" runat="server" />
        <input type="hidden" name="tpnlDept_selected" />
        <ext:Panel ID="Panel1" runat="server">
            <ext:TreePanel ID="tpnlDept" runat="server" Title="部门" Listeners-ItemClick-Handler="document.forms[0].elements['tpnlDept_selected'].value = JSON.stringify(record.data); Ext.net.directEvent('srePlanDetail', 'Read');" />
        </ext:Panel>
        <ext:GridPanel ID="gpnlPlan" runat="server" Title="特种设备（点击行选择）">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnSave" runat="server" Text="加入计划" Handler="App.direct.SavePlan(JSON.stringify(selectedRecords())).then(function (n) { if (n > 0 && window.parent.App && window.parent.App.topWindow) window.parent.App.topWindow.close(); })" />
            </ext:Toolbar>
            <ext:Store ID="srePlanDetail" runat="server" OnReadData="srePlanDetail_ReadData" />
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="名称" />
            <ext:DateColumn runat="server" DataIndex="LAST_DATE" Text="上次检验" Format="yyyy-MM-dd" />
            <ext:DateColumn runat="server" DataIndex="NEXT_DATE" Text="下次检验" Format="yyyy-MM-dd" />
            <ext:Column runat="server" DataIndex="INSPECT_DEPT_NAME" Text="检验部门" />
            <ext:Column runat="server" DataIndex="INSPECT_CONTENT" Text="检验内容" />
        </ext:GridPanel>
    </form>
    <script>
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        function selectedRecords() { return [].map.call(document.querySelectorAll('#gpnlPlan tr.x-selected[data-record]'), function (t) { var r = JSON.parse(t.dataset.record), o = {}; for (var k in r) o[k] = r[k] == null ? '' : String(r[k]); ['LAST_DATE', 'NEXT_DATE'].forEach(function (k) { if (!o[k]) delete o[k]; }); return o; }); }
    </script>
</body>
</html>
