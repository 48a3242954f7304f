<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaintenancePlan.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.MaintenancePlan" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>保养计划</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <ext:Hidden ID="hdnDepartmentName" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:TreePanel ID="tpnlInstitution" runat="server" Title="部门"
            Listeners-ItemClick-Handler="setField('hdnDepartment', record.data.id); setField('hdnDepartmentName', record.data.text); Ext.net.directEvent('sreMaintenancePlan', 'Read');" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlMaintenancePlan" runat="server" Title="保养计划（点击行查看设备）">
            <ext:Store ID="sreMaintenancePlan" runat="server" OnReadData="LoadMaintenancePlan" />
            <ext:Column runat="server" DataIndex="PLAN_NAME" Text="计划名称" />
            <ext:Column runat="server" DataIndex="DEPT_NAME" Text="部门" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="创建时间" />
        </ext:GridPanel>
        <div id="planDevices"></div>
        <ext:FormPanel ID="fplDetail" runat="server" Title="计划" Hidden="true">
            <ext:Hidden ID="hdnPID" runat="server" />
            <ext:TextField ID="tfdPlanName" runat="server" FieldLabel="计划名称" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click"
                Handler="setField('hdnJson', JSON.stringify({ P_ID: field('hdnPID'), PLAN_NAME: field('tfdPlanName'), DEPT_ID: plan ? plan.DEPT_ID : '', DEPT_NAME: plan ? plan.DEPT_NAME : '' }))" />
        </ext:FormPanel>
        <iframe id="popup" style="width:100%;height:480px;border:0;display:none"></iframe>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        var plan = null, App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; if (plan) showDevices(plan); } };
        function showDevices(p) { App.direct.GetGrid({ id: p.P_ID }).then(function (html) { document.getElementById('planDevices').innerHTML = html; }); }
        function doAdd() { if (!field('hdnDepartment')) { alert('请选择部门'); return; } plan = null; setField('hdnPID', ''); setField('tfdPlanName', ''); document.getElementById('fplDetail').style.display = ''; }
        function doEdit() { if (!plan) { alert('请选择计划'); return; } setField('hdnPID', plan.P_ID); setField('tfdPlanName', plan.PLAN_NAME); document.getElementById('fplDetail').style.display = ''; }
        function doDelete() { alert('保养计划不删除'); }
        function doSave() { if (!plan) { alert('请选择计划'); return; } var f = document.getElementById('popup'); f.src = 'MaintenancePlanDetail.aspx?PID=' + encodeURIComponent(plan.P_ID); f.style.display = ''; }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlMaintenancePlan tr[data-record]'); if (!tr) return;
            [].forEach.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { t.classList.remove('x-selected'); }); tr.classList.add('x-selected');
            plan = JSON.parse(tr.dataset.record); showDevices(plan);
        });
    </script>
</body>
</html>
