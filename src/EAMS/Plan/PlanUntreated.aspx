<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PlanUntreated.aspx.cs" Inherits="ALSAREL.Site.EAMS.Plan.PlanUntreated" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>未处理计划项</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager runat="server" />
        <ext:Hidden ID="hdnPlanId" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnJsonDetail" runat="server" />
        <ext:Hidden ID="hdnYear" runat="server" />
        <input type="hidden" name="tpnlDeviceType_selected" />
        <input type="hidden" name="tpnlDept_selected" />
        <input type="hidden" name="START_DATE" />
        <input type="hidden" name="END_DATE" />
        <ext:TreePanel ID="tpnlDeviceType" runat="server" Title="设备分类" Listeners-ItemClick-Handler="setField('tpnlDeviceType_selected', JSON.stringify(record.data)); search();" />
        <ext:TreePanel ID="tpnlDept" runat="server" Title="部门" Listeners-ItemClick-Handler="setField('tpnlDept_selected', JSON.stringify(record.data)); search();" />
        <ext:GridPanel ID="gpnlPlanDetail" runat="server" Title="期间内未处理的计划项">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfStart" runat="server" FieldLabel="从" />
                <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
                <ext:Button ID="btnSearch" runat="server" Text="查询" Handler="search()" />
                <ext:Button ID="btnThisMonth" runat="server" Text="本月" OnDirectClick="btnThisMonth_Click" Handler="sync()" />
                <ext:Button ID="btnLastMonth" runat="server" Text="上月" OnDirectClick="btnLastMonth_Click" Handler="sync()" />
                <ext:Button ID="btnNextMonth" runat="server" Text="下月" OnDirectClick="btnNextMonth_Click" Handler="sync()" />
            </ext:Toolbar>
            <ext:Store ID="srePlanDetail" runat="server" OnReadData="srePlanDetail_ReadData" AutoLoad="false"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
            <ext:DateColumn runat="server" DataIndex="PLAN_DATE" Text="计划日期" Format="yyyy-MM-dd" />
            <ext:Column runat="server" DataIndex="DEVICE_ID" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="DEPT_NAME" Text="部门" />
            <ext:Column runat="server" DataIndex="SORT_NAME" Text="类型" />
            <ext:Column runat="server" DataIndex="PLAN_CONTENT" Text="检修内容" />
            <ext:Column runat="server" DataIndex="COST" Text="费用" />
            <ext:Column runat="server" DataIndex="INSPECT_PERSON" Text="检修人" />
            <ext:RowExpander ID="RowExpander1" runat="server" />
            <ext:Summary ID="Summary1" runat="server" />
        </ext:GridPanel>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function sync() { setField('START_DATE', field('dfStart')); setField('END_DATE', field('dfEnd')); }
        function search() { sync(); Ext.net.directEvent('srePlanDetail', 'Read'); }
        // 本月、上月、下月换了日期后按新的日期再查
        var applyAnswer = Ext.net.apply;
        Ext.net.apply = function (a) { var r = applyAnswer(a); if (a.updates && a.updates.dfStart) search(); return r; };
        window.addEventListener('load', search);
    </script>
</body>
</html>
