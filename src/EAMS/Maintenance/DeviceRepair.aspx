<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceRepair.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.DeviceRepair" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/Device/wucChooseDevice.ascx" TagName="wucChooseDevice" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备维修</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnRepairId" runat="server" />
        <input type="hidden" name="tpnlDeviceType_selected" />
        <input type="hidden" name="tpnlDept_selected" />
        <ext:TreePanel ID="tpnlDeviceType" runat="server" Title="设备分类" Listeners-ItemClick-Handler="setField('tpnlDeviceType_selected', JSON.stringify(record.data)); Ext.net.directEvent('sreDeviceRepair', 'Read');" />
        <ext:TreePanel ID="tpnlDept" runat="server" Title="部门" Listeners-ItemClick-Handler="setField('tpnlDept_selected', JSON.stringify(record.data)); Ext.net.directEvent('sreDeviceRepair', 'Read');" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlDeviceRepair" runat="server" Title="设备维修（点击行选中并查看费用）">
            <ext:Store ID="sreDeviceRepair" runat="server" OnReadData="sreDeviceRepair_ReadData">
                <ext:Model ID="mdlDeviceLedger" runat="server" IDProperty="REPAIR_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_ID" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="REPAIR_CONTENT" Text="维修内容" />
            <ext:Column runat="server" DataIndex="REPAIR_START" Text="开始" />
            <ext:Column runat="server" DataIndex="REPAIR_END" Text="结束" />
            <ext:Column runat="server" DataIndex="REPAIR_PERSON" Text="维修人" />
            <ext:Column runat="server" DataIndex="COST_TOTAL" Text="费用合计" />
            <ext:RowExpander ID="RowExpander1" runat="server" />
            <ext:DirectEvent runat="server" Name="Select" OnEvent="RowSelect" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlCost" runat="server" Title="维修费用（双击行删除）">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnAddCost" runat="server" Text="新增费用" Handler="if (!field('hdnRepairId')) alert('请选择维修记录'); else document.getElementById('winCost').style.display = '';" />
            </ext:Toolbar>
            <ext:Store ID="sreCost" runat="server" OnReadData="sreCost_ReadData"><ext:Model ID="Model1" runat="server" IDProperty="COST_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="COST_NAME" Text="费用名称" />
            <ext:Column runat="server" DataIndex="COST_NUM" Text="金额" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:Column runat="server" DataIndex="CREATE_USER" Text="录入人" />
        </ext:GridPanel>
        <ext:Window ID="winDetail" runat="server" Title="维修记录" Hidden="true">
            <ext:FormPanel ID="fplDetail" runat="server">
                <ext:Hidden ID="hdnPid" runat="server" />
                <ext:Hidden ID="hdnDeviceId" runat="server" />
                <uc:wucChooseDevice ID="wucChooseDevice" runat="server" />
                <ext:TextArea ID="REPAIR_CONTENT" runat="server" FieldLabel="维修内容" />
                <ext:DateField ID="REPAIR_START" runat="server" FieldLabel="开始日期" />
                <ext:DateField ID="REPAIR_END" runat="server" FieldLabel="结束日期" />
                <ext:TextField ID="REPAIR_PERSON" runat="server" FieldLabel="维修人" />
                <ext:TextField ID="REMARK" runat="server" FieldLabel="备注" />
                <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="Save_Click" Handler="setField('hdnJson', JSON.stringify(repairJson()))" />
                <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="document.getElementById('winDetail').style.display = 'none'" />
            </ext:FormPanel>
        </ext:Window>
        <ext:Window ID="winCost" runat="server" Title="维修费用" Hidden="true">
            <ext:FormPanel ID="fpnlCost" runat="server">
                <ext:TextField ID="tfdCostName" runat="server" FieldLabel="费用名称" />
                <ext:NumberField ID="tfdCostNum" runat="server" FieldLabel="金额" />
                <ext:TextArea ID="tfdCostRemark" runat="server" FieldLabel="备注" />
                <ext:Button ID="btnSaveCost" runat="server" Text="保存" OnDirectClick="btnSaveCost_Event" />
                <ext:Button ID="btnCloseCost" runat="server" Text="关闭" Handler="document.getElementById('winCost').style.display = 'none'" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function day(v) { return v ? String(v).substring(0, 10) : ''; }
        var repair = null;
        function repairJson() { return { REPAIR_ID: field('hdnPid'), REPAIR_CONTENT: field('REPAIR_CONTENT'), REPAIR_START: field('REPAIR_START') || null, REPAIR_END: field('REPAIR_END') || null, REPAIR_PERSON: field('REPAIR_PERSON'), REMARK: field('REMARK') }; }
        function fill(r) { setField('hdnPid', r.REPAIR_ID); ['REPAIR_CONTENT', 'REPAIR_PERSON', 'REMARK'].forEach(function (k) { setField(k, r[k]); }); setField('REPAIR_START', day(r.REPAIR_START)); setField('REPAIR_END', day(r.REPAIR_END)); document.getElementById('winDetail').style.display = ''; }
        function doAdd() { fill({}); }
        function doEdit() { if (!repair) { alert('请选择维修记录'); return; } fill(repair); App.direct.EditDeviceRepair(repair.DEVICE_ID); }
        function doDelete() { if (repair && confirm('确定删除维修记录及其费用？')) App.direct.DeleteRepair(JSON.stringify([repair])); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlDeviceRepair tr[data-record]'); if (!tr) return;
            [].forEach.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { t.classList.remove('x-selected'); }); tr.classList.add('x-selected');
            repair = JSON.parse(tr.dataset.record); setField('hdnRepairId', repair.REPAIR_ID); Ext.net.directEvent('gpnlDeviceRepair', 'Select'); Ext.net.directEvent('sreCost', 'Read');
        });
        document.addEventListener('dblclick', function (e) { var tr = e.target.closest && e.target.closest('#gpnlCost tr[data-record]'); if (tr && confirm('确定删除该费用？')) App.direct.DeleteCost(JSON.parse(tr.dataset.record).COST_ID); });
    </script>
</body>
</html>
