<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddFromFault.aspx.cs" Inherits="ALSAREL.Site.EAMS.Plan.AddFromFault" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>从故障添加</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager runat="server" />
        <ext:Hidden ID="hdnPlanId" runat="server" />
        <ext:Hidden ID="hdnPlanType" runat="server" />
        <ext:GridPanel ID="gpnlFault" runat="server" Title="未转入检修计划的故障（点击行选中）">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnSave" runat="server" Text="添加到本计划" Handler="save()" />
            </ext:Toolbar>
            <ext:Store ID="sreFault" runat="server" OnReadData="sreFault_ReadData"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
            <ext:DateColumn runat="server" DataIndex="PLAN_DATE" Text="故障日期" Format="yyyy-MM-dd" />
            <ext:Column runat="server" DataIndex="DEVICE_ID" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="FAULTY_DSCR" Text="故障描述" />
            <ext:RowExpander ID="RowExpander1" runat="server" />
        </ext:GridPanel>
    </form>
    <script>
        function save() {
            var rows = [].map.call(document.querySelectorAll('#gpnlFault tr.x-selected'), function (t) { return JSON.parse(t.dataset.record); });
            if (!rows.length) { alert('请选择故障'); return; }
            App.direct.SavePlan(JSON.stringify(rows)).then(function (n) { if (n > 0) { alert('已添加 ' + n + ' 条计划项'); Ext.net.directEvent('sreFault', 'Read'); } });
        }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlFault tr[data-record]'); if (tr) tr.classList.toggle('x-selected');
        });
    </script>
</body>
</html>
