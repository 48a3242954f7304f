<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PlanMonth.aspx.cs" Inherits="ALSAREL.Site.EAMS.Plan.PlanMonth" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/Device/wucChooseDevice.ascx" TagName="wucChooseDevice" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>月度检修计划</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager runat="server" />
        <ext:Hidden ID="hdnPlanId" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnJsonDetail" runat="server" />
        <ext:Hidden ID="hdnYear" runat="server" />
        <input type="hidden" name="tpnlInstitution_selected" />
        <ext:TreePanel ID="tpnlYear" runat="server" Title="年份" Listeners-ItemClick-Handler="setField('hdnYear', record.data.id); Ext.net.directEvent('srePlan', 'Read');" />
        <ext:TreePanel ID="tpnlInstitution" runat="server" Title="部门" Listeners-ItemClick-Handler="setField('tpnlInstitution_selected', JSON.stringify(record.data)); Ext.net.directEvent('srePlan', 'Read');" />
        <ext:Panel ID="tplCenter" runat="server">
            <ext:GridPanel ID="gpnlPlan" runat="server" Title="计划（点击行查看计划项）">
                <ext:Toolbar runat="server">
                    <ext:Button ID="btnAddPlan" runat="server" Text="新增计划" Handler="fillPlan({})" />
                    <ext:Button ID="btnEditPlan" runat="server" Text="修改计划" Handler="if (plan) fillPlan(plan); else alert('请选择计划');" />
                    <ext:Button ID="btnDeletePlan" runat="server" Text="删除计划" Handler="if (plan && confirm('确定删除该计划及其计划项？')) App.direct.DeletePlan(JSON.stringify([plan]));" />
                    <ext:Button ID="btnRefreshPlan" runat="server" Text="刷新" Handler="Ext.net.directEvent('srePlan', 'Read')" />
                </ext:Toolbar>
                <ext:Store ID="srePlan" runat="server" OnReadData="srePlan_ReadData"><ext:Model runat="server" IDProperty="PLAN_ID" /></ext:Store>
                <ext:DateColumn runat="server" DataIndex="PLAN_DATE" Text="计划期间" Format="yyyy-MM-dd" />
                <ext:Column runat="server" DataIndex="DEPT_NAME" Text="部门" />
                <ext:Column runat="server" DataIndex="CREATE_USER" Text="创建人" />
                <ext:Column runat="server" DataIndex="CREATE_DATE" Text="创建时间" />
                <ext:DirectEvent runat="server" Name="Select" OnEvent="RowSelect" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpnlPlanDetail" runat="server" Title="计划项（点击行选中）">
                <ext:Toolbar runat="server">
                    <ext:Button ID="btnRefreshPlanDetail" runat="server" Text="刷新" Handler="Ext.net.directEvent('srePlanDetail', 'Read')" />
                    <ext:Button ID="btnAddPlanDetail" runat="server" Text="新增计划项" Handler="if (plan) fillDetail({}); else alert('请选择计划');" />
                    <ext:Button ID="btnEditPlanDetail" runat="server" Text="修改计划项" Handler="if (detail) { fillDetail(detail); App.direct.SetDevice(detail.DEVICE_ID); } else alert('请选择计划项');" />
                    <ext:Button ID="btnDeletePlanDetail" runat="server" Text="删除计划项" Handler="if (detail && confirm('确定删除该计划项？')) App.direct.DeletePlanDetail(JSON.stringify([detail]));" />
                    <ext:Button ID="Button3" runat="server" Text="从故障添加" Handler="if (plan) window.open('AddFromFault.aspx?PLANID=' + plan.PLAN_ID); else alert('请选择计划');" />
                    <ext:Button ID="Button4" runat="server" Text="刷新计划" Handler="Ext.net.directEvent('srePlan', 'Read')" />
                    <ext:Button ID="Button5" runat="server" Text="从历史计划添加" Handler="if (plan) window.open('AddFromHistory.aspx?PLANID=' + plan.PLAN_ID + '&PLANTYPE=3&PLANDATE=' + plan.PLAN_DATE); else alert('请选择计划');" />
                </ext:Toolbar>
                <ext:Store ID="srePlanDetail" runat="server" OnReadData="srePlanDetail_ReadData"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
                <ext:DateColumn runat="server" DataIndex="PLAN_DATE" Text="计划日期" Format="yyyy-MM-dd" />
                <ext:Column runat="server" DataIndex="DEVICE_ID" Text="设备编号" />
                <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
                <ext:Column runat="server" DataIndex="SORT_NAME" Text="类型" />
                <ext:Column runat="server" DataIndex="PLAN_CONTENT" Text="检修内容" />
                <ext:Column runat="server" DataIndex="COST" Text="费用" />
                <ext:Column runat="server" DataIndex="REQUIRED_TIME" Text="工时" />
                <ext:Column runat="server" DataIndex="INSPECT_PERSON" Text="检修人" />
                <ext:Column runat="server" DataIndex="CHECK_PERSON" Text="验收人" />
                <ext:Column runat="server" DataIndex="PLAN_RESOURCE" Text="来源（0 手工 1 历史 3 故障）" />
            </ext:GridPanel>
        </ext:Panel>
        <ext:Window ID="winPlan" runat="server" Title="月度计划" Hidden="true">
            <ext:FormPanel ID="fplPlan" runat="server">
                <ext:Hidden ID="hdnPid" runat="server" />
                <ext:Hidden ID="hdnDeptId" runat="server" />
                <ext:DropDownField ID="ddfDept" runat="server" FieldLabel="部门" ReadOnly="true">
                    <ext:TreePanel ID="tpnlDept" runat="server" Listeners-ItemClick-Handler="setField('hdnDeptId', record.data.id); document.getElementById('ddfDept_input').value = record.data.text;" />
                </ext:DropDownField>
                <ext:DateField ID="dfYear" runat="server" Hidden="true" />
                <label>月份 <input type="month" name="PLAN_DATE" /></label>
                <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="Save_Click" Handler="setField('hdnJson', JSON.stringify({ PLAN_ID: field('hdnPid') || null, DEPT_ID: field('hdnDeptId') }))" />
                <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="document.getElementById('winPlan').style.display = 'none'" />
            </ext:FormPanel>
        </ext:Window>
        <ext:Window ID="winPlanDetail" runat="server" Title="计划项" Hidden="true">
            <ext:FormPanel ID="fplPlanDetail" runat="server">
                <ext:Hidden ID="hdnPlanDetailId" runat="server" />
                <uc:wucChooseDevice ID="wucChooseDevice" runat="server" />
                <ext:ComboBox ID="cbxPlanDetailType" runat="server" FieldLabel="类型" DisplayField="SORT_NAME" ValueField="SORT_ID">
                    <ext:Store ID="srePlanDetailType" runat="server" OnReadData="srePlanType_ReadData"><ext:Model runat="server" /></ext:Store>
                </ext:ComboBox>
                <ext:DateField ID="dfPlanDate" runat="server" FieldLabel="计划日期" />
                <ext:TextArea ID="PLAN_CONTENT" runat="server" FieldLabel="检修内容" />
                <ext:NumberField ID="COST" runat="server" FieldLabel="费用" />
                <ext:NumberField ID="REQUIRED_TIME" runat="server" FieldLabel="工时" />
                <ext:TextField ID="INSPECT_PERSON" runat="server" FieldLabel="检修人" />
                <ext:TextField ID="CHECK_PERSON" runat="server" FieldLabel="验收人" />
                <ext:Button ID="Button1" runat="server" Text="保存" OnDirectClick="SaveDetail_Click" Handler="setField('hdnJsonDetail', JSON.stringify(detailJson()))" />
                <ext:Button ID="Button2" runat="server" Text="关闭" Handler="document.getElementById('winPlanDetail').style.display = 'none'" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function day(v) { return v ? String(v).substring(0, 10) : ''; }
        function num(id) { return field(id) === '' ? null : Number(field(id)); }
        var plan = null, detail = null;
        function fillPlan(r) {
            setField('hdnPid', r.PLAN_ID); setField('hdnDeptId', r.DEPT_ID); setField('ddfDept', r.DEPT_NAME);
            setField('PLAN_DATE', r.PLAN_DATE ? String(r.PLAN_DATE).substring(0, 7) : '');
            document.getElementById('winPlan').style.display = '';
        }
        function fillDetail(r) {
            setField('hdnPlanDetailId', r.P_ID); setField('dfPlanDate', day(r.PLAN_DATE)); if (r.SORT_ID) setField('cbxPlanDetailType', r.SORT_ID);
            ['PLAN_CONTENT', 'COST', 'REQUIRED_TIME', 'INSPECT_PERSON', 'CHECK_PERSON'].forEach(function (k) { setField(k, r[k]); });
            document.getElementById('winPlanDetail').style.display = '';
        }
        function detailJson() {
            return { P_ID: field('hdnPlanDetailId') || null, PLAN_DATE: field('dfPlanDate') || null, DEPT_ID: plan ? plan.DEPT_ID : null, PLAN_CONTENT: field('PLAN_CONTENT'),
                COST: num('COST'), REQUIRED_TIME: num('REQUIRED_TIME'), INSPECT_PERSON: field('INSPECT_PERSON'), CHECK_PERSON: field('CHECK_PERSON') };
        }
        function choose(tr) { [].forEach.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { t.classList.remove('x-selected'); }); tr.classList.add('x-selected'); return JSON.parse(tr.dataset.record); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlPlan tr[data-record]');
            if (tr) { plan = choose(tr); detail = null; setField('hdnPlanId', plan.PLAN_ID); Ext.net.directEvent('srePlanDetail', 'Read'); return; }
            tr = e.target.closest && e.target.closest('#gpnlPlanDetail tr[data-record]');
            if (tr) detail = choose(tr);
        });
    </script>
</body>
</html>
