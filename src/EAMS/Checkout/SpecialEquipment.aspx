<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SpecialEquipment.aspx.cs" Inherits="ALSAREL.Site.EAMS.Checkout.SpecialEquipment" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/Device/wucChooseDevice.ascx" TagName="wucChooseDevice" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>特种设备台账</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnSpecialType" runat="server" />
        <input type="hidden" name="tpnlType_selected" />
        <input type="hidden" name="tpnlDept_selected" />
        <ext:TreePanel ID="tpnlType" runat="server" Title="特种设备类型" Listeners-ItemClick-Handler="setField('tpnlType_selected', JSON.stringify(record.data)); Ext.net.directEvent('sreSpecial', 'Read');" />
        <ext:TreePanel ID="tpnlDept" runat="server" Title="部门" Listeners-ItemClick-Handler="setField('tpnlDept_selected', JSON.stringify(record.data)); Ext.net.directEvent('sreSpecial', 'Read');" />
        <ext:Panel ID="Panel1" runat="server">
            <uc:wucButtonTools ID="buttonTools" runat="server" />
            <ext:GridPanel ID="gpnlSpecial" runat="server" Title="特种设备台账（点击行选中）">
                <ext:Store ID="sreSpecial" runat="server" OnReadData="sreSpecial_ReadData" />
                <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
                <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
                <ext:Column runat="server" DataIndex="DEVICE_TYPE" Text="类型" />
                <ext:Column runat="server" DataIndex="SECURITY_LEVEL" Text="安全等级" />
                <ext:DateColumn runat="server" DataIndex="LAST_DATE" Text="上次检验" Format="yyyy-MM-dd" />
                <ext:DateColumn runat="server" DataIndex="NEXT_DATE" Text="下次检验" Format="yyyy-MM-dd" />
                <ext:Column runat="server" DataIndex="INSPECTION_CYCLE" Text="检验周期（月）" />
                <ext:Column runat="server" DataIndex="WARN_CYCLE" Text="提前提醒（天）" />
                <ext:Column runat="server" DataIndex="INSPECT_CONTENT" Text="检验内容" />
                <ext:Column runat="server" DataIndex="INSPECT_DEPT_NAME" Text="检验部门" />
                <ext:DirectEvent runat="server" Name="Select" OnEvent="RowSelect" />
            </ext:GridPanel>
        </ext:Panel>
        <ext:Window ID="winDetail" runat="server" Title="特种设备台账" Hidden="true">
            <ext:FormPanel ID="fplDetail" runat="server">
                <ext:Hidden ID="hdnId" runat="server" />
                <ext:Hidden ID="hdnDeviceId" runat="server" />
                <uc:wucChooseDevice ID="wucChooseDevice" runat="server" />
                <ext:SelectBox ID="sbSpecialType" runat="server" FieldLabel="特种设备类型" DisplayField="NAME" ValueField="CODE" onchange="setField('hdnSpecialType', this.value); Ext.net.directEvent('sreInspectType', 'Read');">
                    <ext:Store ID="sreSpecialType" runat="server" OnReadData="sreSpecialType_ReadData"><ext:Model ID="Model1" runat="server" /></ext:Store>
                </ext:SelectBox>
                <ext:SelectBox ID="sbSecurityLevel" runat="server" FieldLabel="安全等级" DisplayField="NAME" ValueField="CODE">
                    <ext:Store ID="sreSecurityLevel" runat="server" OnReadData="sreSecurityLevel_ReadData"><ext:Model ID="Model3" runat="server" /></ext:Store>
                </ext:SelectBox>
                <ext:DateField ID="dfLast" runat="server" FieldLabel="上次检验日期" />
                <ext:DateField ID="dfNext" runat="server" FieldLabel="下次检验日期" />
                <ext:NumberField ID="nfInspect" runat="server" FieldLabel="检验周期（月）" />
                <ext:NumberField ID="nfWarnCycle" runat="server" FieldLabel="提前提醒（天）" />
                <ext:TextField ID="tfPerson" runat="server" FieldLabel="检验人" />
                <ext:SelectBox ID="sbInspectType" runat="server" FieldLabel="检验类型" DisplayField="NAME" ValueField="CODE">
                    <ext:Store ID="sreInspectType" runat="server" OnReadData="sreInspectType_ReadData"><ext:Model ID="Model2" runat="server" /></ext:Store>
                </ext:SelectBox>
                <ext:SelectBox ID="sbxInspectDept" runat="server" FieldLabel="检验部门" DisplayField="DEPT_NAME" ValueField="DEPT_ID">
                    <ext:Store ID="sreInspectDept" runat="server" OnReadData="InitInspectDept"><ext:Model ID="mdlInspectDept" runat="server" /></ext:Store>
                </ext:SelectBox>
                <ext:Button ID="Button1" runat="server" Text="保存" OnDirectClick="Save_Click" Handler="setField('hdnJson', JSON.stringify(detailJson()))" />
                <ext:Button ID="Button2" runat="server" Text="关闭" Handler="document.getElementById('winDetail').style.display = 'none'" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function day(v) { return v ? String(v).substring(0, 10) : ''; }
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('#gpnlSpecial tr[data-record]'); if (tr) { tr.classList.toggle('x-selected'); Ext.net.directEvent('gpnlSpecial', 'Select'); } });
        function selectedRecords() { return [].map.call(document.querySelectorAll('#gpnlSpecial tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        function detailJson() {
            return { P_ID: field('hdnId'), LAST_DATE: field('dfLast') || null, NEXT_DATE: field('dfNext') || null, INSPECTION_CYCLE: field('nfInspect') || null,
                WARN_CYCLE: field('nfWarnCycle') || null, INSPECT_TYPE: field('sbInspectType'), DEVICE_TYPE: field('sbSpecialType'), SECURITY_LEVEL: field('sbSecurityLevel'), INSPECT_PERSON: field('tfPerson') };
        }
        function fill(r) {
            setField('hdnId', r.P_ID); setField('hdnDeviceId', r.DEVICE_ID); setField('dfLast', day(r.LAST_DATE)); setField('dfNext', day(r.NEXT_DATE));
            setField('nfInspect', r.INSPECTION_CYCLE); setField('nfWarnCycle', r.WARN_CYCLE); setField('sbInspectType', r.INSPECT_TYPE); setField('sbxInspectDept', r.INSPECT_DEPT_ID); setField('sbSpecialType', r.DEVICE_TYPE); setField('hdnSpecialType', r.DEVICE_TYPE); setField('sbSecurityLevel', r.SECURITY_LEVEL); setField('tfPerson', r.INSPECT_PERSON);
            document.getElementById('winDetail').style.display = '';
        }
        function doAdd() { fill({}); }
        function doEdit() { var r = selectedRecords(); if (r.length != 1) { alert('请选择一条数据'); return; } fill(r[0]); App.direct.SetDevice(r[0].DEVICE_NO); }
        function doDelete() { var r = selectedRecords(); if (r.length && confirm('确定删除选中的设备？')) App.direct.DeleteClick(JSON.stringify(r.map(function (x) { return { P_ID: x.P_ID }; }))); }
    </script>
</body>
</html>
