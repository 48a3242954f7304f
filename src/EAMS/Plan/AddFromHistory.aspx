<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddFromHistory.aspx.cs" Inherits="ALSAREL.Site.EAMS.Plan.AddFromHistory" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>从历史计划添加</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager runat="server" />
        <ext:Hidden ID="hdnPlanId" runat="server" />
        <ext:Hidden ID="hdnPlanType" runat="server" />
        <input type="hidden" name="gpnlPlan_selected" />
        <ext:GridPanel ID="gpnlPlan" runat="server" Title="历史计划的计划项（点击行选中，日期已换到本计划的期间）">
            <ext:Toolbar runat="server">
                <ext:ComboBox ID="cbxPlan" runat="server" FieldLabel="历史计划" DisplayField="PLAN_DATE" ValueField="PLAN_ID" onchange="Ext.net.directEvent('srePlanDetail', 'Read')">
                    <ext:Store ID="srePlan" runat="server" OnReadData="srePlan_ReadData"><ext:Model runat="server" IDProperty="PLAN_ID" /></ext:Store>
                </ext:ComboBox>
                <ext:Button ID="btnSave" runat="server" Text="添加到本计划" Handler="save()" />
            </ext:Toolbar>
            <ext:Store ID="srePlanDetail" runat="server" OnReadData="srePlanDetail_ReadData"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
            <ext:DateColumn runat="server" DataIndex="PLAN_DATE" Text="计划日期" Format="yyyy-MM-dd" />
            <ext:Column runat="server" DataIndex="DEVICE_ID" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="SORT_NAME" Text="类型" />
            <ext:Column runat="server" DataIndex="PLAN_CONTENT" Text="检修内容" />
            <ext:Column runat="server" DataIndex="COST" Text="费用" />
            <ext:Column runat="server" DataIndex="REQUIRED_TIME" Text="工时" />
        </ext:GridPanel>
    </form>
    <script>
        function save() {
            var rows = [].map.call(document.querySelectorAll('#gpnlPlan tr.x-selected'), function (t) { return JSON.parse(t.dataset.record); });
            if (!rows.length) { alert('请选择计划项'); return; }
            App.direct.SavePlan(JSON.stringify(rows)).then(function (n) { if (n > 0) alert('已添加 ' + n + ' 条计划项'); });
        }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlPlan tr[data-record]'); if (tr) tr.classList.toggle('x-selected');
        });
    </script>
</body>
</html>
