<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SpecialEquipmentPlan.aspx.cs" Inherits="ALSAREL.Site.EAMS.Checkout.SpecialEquipmentPlan" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/Device/wucChooseDevice.ascx" TagName="wucChooseDevice" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>特种设备检验计划</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnPlanId" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnJsonDetail" runat="server" />
        <ext:Hidden ID="hdnPlanDetailNewPageID" runat="server" Text="SpecialEquipmentPlanAdd.aspx" />
        <ext:Hidden ID="hdnStatus" runat="server" />
        <input type="hidden" name="MONTH" />
        <ext:Panel ID="tplCenter" runat="server">
            <ext:GridPanel ID="gpnlPlan" runat="server" Title="检验计划（点击行查看明细）">
                <ext:Toolbar runat="server">
                    <ext:Button ID="btnAddPlan" runat="server" Text="新增" Handler="editPlan({})" />
                    <ext:Button ID="btnEditPlan" runat="server" Text="编辑" Handler="if (plan) editPlan(plan); else alert('请选择计划');" />
                    <ext:Button ID="btnDeletePlan" runat="server" Text="删除" Handler="if (plan && confirm('确定删除计划及其明细？')) App.direct.DeletePlan(JSON.stringify([plan]));" />
                    <ext:Button ID="btnRefreshPlan" runat="server" Text="刷新" Handler="Ext.net.directEvent('srePlan', 'Read')" />
                </ext:Toolbar>
                <ext:Store ID="srePlan" runat="server" OnReadData="srePlan_ReadData" />
                <ext:DateColumn runat="server" DataIndex="MONTH" Text="计划月份" Format="yyyy-MM" />
                <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
                <ext:Column runat="server" DataIndex="CREATE_USER" Text="创建人" />
                <ext:DateColumn runat="server" DataIndex="CREATE_DATE" Text="创建时间" Format="yyyy-MM-dd" />
                <ext:DirectEvent runat="server" Name="Select" OnEvent="RowSelect" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpnlPlanDetail" runat="server" Title="计划明细">
                <ext:Toolbar runat="server">
                    <ext:Button ID="btnRefreshPlanDetail" runat="server" Text="刷新" Handler="Ext.net.directEvent('srePlanDetail', 'Read')" />
                    <ext:Button ID="btnAddPlanDetail" runat="server" Text="从台账添加" Handler="addDetail()" />
                    <ext:Button ID="btnNewPlanDetail" runat="server" Text="新增一台" Handler="if (plan) editDetail({}); else alert('请选择计划');" />
                    <ext:Button ID="btnEditPlanDetail" runat="server" Text="编辑" Handler="if (detail) editDetail(detail); else alert('请选择明细');" />
                    <ext:Button ID="btnDeletePlanDetail" runat="server" Text="删除" Handler="if (detail && confirm('确定删除该明细？')) App.direct.DeletePlanDetail(JSON.stringify([detail]));" />
                </ext:Toolbar>
                <ext:Store ID="srePlanDetail" runat="server" OnReadData="srePlanDetail_ReadData" />
                <ext:Column runat="server" DataIndex="SEQ_NO" Text="顺序" />
                <ext:Column runat="server" DataIndex="DEVICE_ID" Text="设备编号" />
                <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
                <ext:DateColumn runat="server" DataIndex="LAST_DATE" Text="上次检验" Format="yyyy-MM-dd" />
                <ext:DateColumn runat="server" DataIndex="NEXT_DATE" Text="计划检验日期" Format="yyyy-MM-dd" />
                <ext:Column runat="server" DataIndex="INSPECT_DEPT_NAME" Text="检验部门" />
                <ext:Column runat="server" DataIndex="INSPECT_DETAILS" Text="检验内容" />
                <ext:Column runat="server" DataIndex="STATUS" Text="状态（1 已检验）" />
                <ext:GridView ID="GridView1" runat="server" />
            </ext:GridPanel>
        </ext:Panel>
        <ext:Window ID="winPlan" runat="server" Title="检验计划" Hidden="true">
            <ext:FormPanel ID="fplPlan" runat="server">
                <ext:Hidden ID="hdnPid" runat="server" />
                <ext:Hidden ID="Hidden1" runat="server" />
                <ext:DateField ID="dfYear" runat="server" FieldLabel="计划月份" />
                <ext:TextField ID="PLAN_REMARK" runat="server" FieldLabel="备注" />
                <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="Save_Click"
                    Handler="setField('MONTH', field('dfYear').substring(0, 7)); setField('hdnJson', JSON.stringify({ PLAN_ID: field('hdnPid'), REMARK: field('PLAN_REMARK') }))" />
                <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="hide('winPlan')" />
            </ext:FormPanel>
        </ext:Window>
        <ext:Window ID="winPlanDetail" runat="server" Title="计划明细" Hidden="true">
            <ext:FormPanel ID="fplPlanDetail" runat="server">
                <ext:Hidden ID="hdnPlanDetailId" runat="server" />
                <uc:wucChooseDevice ID="wucChooseDevice" runat="server" Label="设备" />
                <ext:DateField ID="DateField2" runat="server" FieldLabel="上次检验日期" />
                <ext:DateField ID="DateField3" runat="server" FieldLabel="计划检验日期" />
                <ext:SelectBox ID="SelectBox1" runat="server" FieldLabel="检验类型" DisplayField="NAME" ValueField="CODE">
                    <ext:Store ID="sreInspectType" runat="server" OnReadData="sreInspectType_ReadData"><ext:Model ID="Model3" runat="server" /></ext:Store>
                </ext:SelectBox>
                <ext:SelectBox ID="sbxInspectDept" runat="server" FieldLabel="检验部门" DisplayField="DEPT_NAME" ValueField="DEPT_ID">
                    <ext:Store ID="sreInspectDept" runat="server" OnReadData="InitInspectDept"><ext:Model ID="mdlInspectDept" runat="server" /></ext:Store>
                </ext:SelectBox>
                <ext:TextField ID="INSPECT_DETAILS" runat="server" FieldLabel="检验内容" />
                <ext:TextField ID="INSPECT_PERSON" runat="server" FieldLabel="检验人" />
                <ext:Button ID="Button1" runat="server" Text="保存" OnDirectClick="SaveDetail_Click" Handler="setField('hdnJsonDetail', JSON.stringify(detailJson()))" />
                <ext:Button ID="Button2" runat="server" Text="关闭" Handler="hide('winPlanDetail')" />
            </ext:FormPanel>
        </ext:Window>
        <iframe id="popup" style="width:100%;height:400px;border:0;display:none"></iframe>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function day(v) { return v ? String(v).substring(0, 10) : ''; }
        function show(id) { document.getElementById(id).style.display = ''; }
        function hide(id) { document.getElementById(id).style.display = 'none'; }
        var plan = null, detail = null;
        function editPlan(p) { setField('hdnPid', p.PLAN_ID); setField('dfYear', day(p.MONTH)); setField('PLAN_REMARK', p.REMARK); show('winPlan'); }
        function editDetail(d) {
            setField('hdnPlanDetailId', d.P_ID); setField('DateField2', day(d.LAST_DATE)); setField('DateField3', day(d.NEXT_DATE)); setField('SelectBox1', d.INSPECT_TYPE);
            setField('sbxInspectDept', d.INSPECT_DEPT_ID); setField('INSPECT_DETAILS', d.INSPECT_DETAILS); setField('INSPECT_PERSON', d.INSPECT_PERSON); App.direct.SetDevice(d.DEVICE_ID); show('winPlanDetail');
        }
        function detailJson() {
            var d = { P_ID: field('hdnPlanDetailId'), LAST_DATE: field('DateField2') || null, NEXT_DATE: field('DateField3') || null, INSPECT_TYPE: field('SelectBox1'),
                INSPECT_DETAILS: field('INSPECT_DETAILS'), INSPECT_PERSON: field('INSPECT_PERSON') };
            return d;
        }
        function addDetail() { if (!plan) { alert('请选择计划'); return; } var f = document.getElementById('popup'); f.src = field('hdnPlanDetailNewPageID') + '?PLANID=' + encodeURIComponent(plan.PLAN_ID); f.style.display = ''; }
        var App = window.App || {};
        App.topWindow = { close: function () { hide('popup'); Ext.net.directEvent('srePlanDetail', 'Read'); } };
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('tr[data-record]'); if (!tr) return;
            var r = JSON.parse(tr.dataset.record);
            [].forEach.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { t.classList.remove('x-selected'); }); tr.classList.add('x-selected');
            if (tr.closest('#gpnlPlan')) { plan = r; detail = null; setField('hdnPlanId', r.PLAN_ID); Ext.net.directEvent('gpnlPlan', 'Select'); Ext.net.directEvent('srePlanDetail', 'Read'); }
            else if (tr.closest('#gpnlPlanDetail')) detail = r;
        });
    </script>
</body>
</html>
