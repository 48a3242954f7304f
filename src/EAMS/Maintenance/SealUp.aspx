<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SealUp.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.SealUp" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>封条与阻燃阀</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <ext:Hidden ID="hdnDeviceClassification" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <ext:Hidden ID="hdSealID" runat="server" />
        <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备（点击设备）"
            Listeners-ItemClick-Handler="if (record.data.TYPE == 'DEVICE') { setField('hdnDeviceID', record.data.id); setField('hdSealID', ''); Ext.net.directEvent('Store', 'Read'); Ext.net.directEvent('StoreDisCharge', 'Read'); } else setField('hdnDeviceClassification', record.data.id);" />
        <ext:TreePanel ID="tpnlInstitution" runat="server" Title="部门" Listeners-ItemClick-Handler="setField('hdnDepartment', record.data.id);" />
        <ext:GridPanel ID="gpnl" runat="server" Title="封条与阻燃阀（点击行选中并查看放电记录）">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnAddSeal" runat="server" Text="新增" OnDirectClick="btnAddSeal_Event" />
                <ext:Button ID="btnEditSeal" runat="server" Text="编辑" OnDirectClick="btnEditSeal_Event" />
                <ext:Button ID="btnDeleteSeal" runat="server" Text="删除" Handler="var r = selected('gpnl'); if (r.length && confirm('确定删除？')) App.direct.btnDeleteSeal_Event(JSON.stringify(r));" />
                <ext:Button ID="btnAddSealDischarge" runat="server" Text="新增放电记录" Handler="var r = selected('gpnl'); if (r.length == 1) App.direct.AddSealDischarge(r[0].SEAL_ID); else alert('请选择一条封条');" />
            </ext:Toolbar>
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
                <ext:Model runat="server" IDProperty="SEAL_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="SEAL_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="SEAL_TYPE" Text="类型（1 封条 2 阻燃阀）" />
            <ext:Column runat="server" DataIndex="SEAL_POSITION" Text="位置" />
            <ext:Column runat="server" DataIndex="CREATE_TIME" Text="安装时间" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:RowSelectionModel runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlDisCharge" runat="server" Title="放电记录（点击行选中）">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnAddDisCharge" runat="server" Text="新增" OnDirectClick="btnAddDisCharge_Event" />
                <ext:Button ID="btnEditDisCharge" runat="server" Text="编辑" OnDirectClick="btnEditDisCharge_Event" />
                <ext:Button ID="btnDeleteDisCharge" runat="server" Text="删除" Handler="var r = selected('gpnlDisCharge'); if (r.length && confirm('确定删除？')) App.direct.btnDeleteDisCharge_Event(JSON.stringify(r));" />
            </ext:Toolbar>
            <ext:Store ID="StoreDisCharge" runat="server" OnReadData="InitStoreDisCharge">
                <ext:Model runat="server" IDProperty="DISCHARGE_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="SEAL_NAME" Text="封条" />
            <ext:Column runat="server" DataIndex="TIME" Text="放电时间" />
            <ext:Column runat="server" DataIndex="POSITION" Text="位置" />
            <ext:Column runat="server" DataIndex="NUM" Text="次数" />
            <ext:Column runat="server" DataIndex="SITUATION" Text="情况" />
            <ext:Column runat="server" DataIndex="RESULTS" Text="结果" />
            <ext:Column runat="server" DataIndex="CHECK_PERSON" Text="检查人" />
            <ext:RowSelectionModel runat="server" />
        </ext:GridPanel>
        <ext:Window ID="SealEditWin" runat="server" Title="封条与阻燃阀" Hidden="true">
            <ext:FormPanel ID="SealEditForm" runat="server">
                <ext:DisplayField ID="dpfDeviceNo" runat="server" FieldLabel="设备编号" />
                <ext:DisplayField ID="dpfDeviceName" runat="server" FieldLabel="设备名称" />
                <ext:TextField ID="tfdSealID" runat="server" FieldLabel="编号" ReadOnly="true" />
                <ext:TextField ID="tfdSealName" runat="server" FieldLabel="名称" />
                <ext:ComboBox ID="cbxSealType" runat="server" FieldLabel="类型">
                    <ext:ListItem runat="server" Text="封条" Value="1" />
                    <ext:ListItem runat="server" Text="阻燃阀" Value="2" />
                </ext:ComboBox>
                <ext:DateField ID="tfdCreateTime" runat="server" FieldLabel="安装时间" />
                <ext:TextField ID="tfdSealPosition" runat="server" FieldLabel="位置" />
                <ext:TextField ID="tfdRemark" runat="server" FieldLabel="备注" />
                <ext:TextField ID="tfdDevicePID" runat="server" FieldLabel="设备ID" ReadOnly="true" />
                <ext:Button ID="btnSaveSeal" runat="server" Text="保存" OnDirectClick="btnSaveSeal_Click" />
            </ext:FormPanel>
        </ext:Window>
        <ext:Window ID="DisChargeEditWin" runat="server" Title="放电记录" Hidden="true">
            <ext:FormPanel ID="DisChargeEditForm" runat="server">
                <ext:DisplayField ID="dpfDeviceNoDis" runat="server" FieldLabel="设备编号" />
                <ext:DisplayField ID="dpfDeviceNameDis" runat="server" FieldLabel="设备名称" />
                <ext:TextField ID="tfdSealIDDis" runat="server" FieldLabel="封条编号" ReadOnly="true" />
                <ext:DisplayField ID="tfdSealNameDisDis" runat="server" FieldLabel="封条名称" />
                <ext:DisplayField ID="dpfPositionDis" runat="server" FieldLabel="封条位置" />
                <ext:TextField ID="tfdPositionDis" runat="server" FieldLabel="放电位置" />
                <ext:TextField ID="tfdDisChargeIDDis" runat="server" FieldLabel="记录编号" ReadOnly="true" />
                <ext:DateField ID="tfdTimeDis" runat="server" FieldLabel="放电时间" />
                <ext:NumberField ID="tfdNumDis" runat="server" FieldLabel="次数" />
                <ext:TextArea ID="tfdSituationDis" runat="server" FieldLabel="情况" />
                <ext:TextArea ID="tfdResultDis" runat="server" FieldLabel="结果" />
                <ext:TextField ID="tfdRemarkDis" runat="server" FieldLabel="备注" />
                <ext:TextField ID="tfdDeviceIDDis" runat="server" FieldLabel="设备ID" ReadOnly="true" />
                <ext:TextField ID="tfdCheckPersonDis" runat="server" FieldLabel="检查人" />
                <ext:TextField ID="tfdResponsePersonDis" runat="server" FieldLabel="责任人" />
                <ext:TextField ID="tfdRecordPersonDis" runat="server" FieldLabel="记录人" />
                <ext:DateField ID="tfdRecordTimeDis" runat="server" FieldLabel="记录时间" />
                <ext:Button ID="btnSaveDischarge" runat="server" Text="保存" OnDirectClick="btnSaveDischarge_Click" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var f = document.forms[0], e = f.elements[id]; if (!e) { e = document.createElement('input'); e.type = 'hidden'; e.name = id; f.appendChild(e); } e.value = v == null ? '' : v; }
        function selected(grid) { return [].map.call(document.querySelectorAll('#' + grid + ' tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('tr[data-record]'); if (!tr) return;
            var grid = tr.closest('.x-gridpanel');
            [].forEach.call(grid.querySelectorAll('tr.x-selected'), function (t) { if (t != tr) t.classList.remove('x-selected'); }); tr.classList.toggle('x-selected');
            var r = JSON.parse(tr.dataset.record);
            setField(grid.id + '_selected', selected(grid.id).map(function (x) { return grid.id == 'gpnl' ? x.SEAL_ID : x.DISCHARGE_ID; }).join(','));
            if (grid.id == 'gpnl') { setField('hdSealID', r.SEAL_ID); Ext.net.directEvent('StoreDisCharge', 'Read'); }
        });
    </script>
</body>
</html>
