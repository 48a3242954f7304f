<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceInstallTest.aspx.cs" Inherits="ALSAREL.Site.EAMS.Working.DeviceInstallTest" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>安装调试记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDeviceClassification" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <ext:Hidden ID="hdnEquipId" runat="server" />
        <ext:Hidden ID="hdnEquipName" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备分类"
            Listeners-ItemClick-Handler="if (record.data.TYPE == 'DEVICE') pick(record.data.id); else { setField('hdnDeviceClassification', record.data.id == '100000' ? '' : record.data.id); Ext.net.directEvent('sreEquip', 'Read'); }" />
        <ext:TreePanel ID="tpnlInstitution" runat="server" Title="部门" Listeners-ItemClick-Handler="setField('hdnDepartment', record.data.id); Ext.net.directEvent('sreEquip', 'Read');" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlEquip" runat="server" Title="设备台账（点击行查看安装调试记录）">
            <ext:Store ID="sreEquip" runat="server" OnReadData="InitgpnlEquip">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="DEPT_NAME" Text="所属单位" />
            <ext:Column runat="server" DataIndex="SORT_NAME" Text="设备分类" />
            <ext:DirectEvent runat="server" Name="Select" OnEvent="RowSelect" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlEquipDetail" runat="server" Title="安装调试记录（双击行修改）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="新增记录" Handler="if (field('hdnEquipId')) App.direct.Add(); else alert('请选择设备');" />
                <ext:Button runat="server" Text="删除记录" Handler="if (detail && confirm('确定删除该记录？')) App.direct.Delete(detail.P_ID);" />
            </ext:Toolbar>
            <ext:Store ID="sreEquipDetail" runat="server" OnReadData="InitgpnlEquipDetail">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="TYPE" Text="类型（1 安装 2 调试）" />
            <ext:Column runat="server" DataIndex="START_DATE" Text="开始日期" />
            <ext:Column runat="server" DataIndex="END_DATE" Text="结束日期" />
            <ext:Column runat="server" DataIndex="REASON" Text="内容" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:Column runat="server" DataIndex="CREATE_USER" Text="操作人" />
        </ext:GridPanel>
        <ext:Window ID="WinAdd" runat="server" Title="安装调试记录" Hidden="true">
            <ext:Hidden ID="HidNum" runat="server" />
            <ext:FormPanel ID="fpnlEquipStartStopDetail" runat="server">
                <ext:Toolbar ID="Toolbar4" runat="server">
                    <ext:Button ID="btnEquipStartStopDetailAdd" runat="server" Text="保存" Handler="App.direct.Save()" />
                </ext:Toolbar>
                <ext:TextField ID="txtDeviceNo" runat="server" FieldLabel="设备编号" ReadOnly="true" />
                <ext:TextField ID="txtDeviceName" runat="server" FieldLabel="设备名称" ReadOnly="true" />
                <ext:ComboBox ID="cbxType" runat="server" FieldLabel="类型">
                    <ext:ListItem runat="server" Text="安装" Value="1" />
                    <ext:ListItem runat="server" Text="调试" Value="2" />
                </ext:ComboBox>
                <ext:DateField ID="dfStartDate" runat="server" FieldLabel="开始日期" />
                <ext:DateField ID="dfEndDate" runat="server" FieldLabel="结束日期" />
                <ext:TextArea ID="txtReason" runat="server" FieldLabel="内容" />
                <ext:TextArea ID="txtRemark" runat="server" FieldLabel="备注" />
                <ext:TextField ID="txtPid" runat="server" FieldLabel="单据ID" ReadOnly="true" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function day(v) { return v ? String(v).substring(0, 10) : ''; }
        var detail = null;
        function pick(pid) { setField('hdnEquipId', pid); detail = null; Ext.net.directEvent('sreEquipDetail', 'Read'); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlEquip tr[data-record]');
            if (tr) {
                [].forEach.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { t.classList.remove('x-selected'); }); tr.classList.add('x-selected');
                var r = JSON.parse(tr.dataset.record); setField('hdnEquipName', r.DEVICE_NAME);
                Ext.net.directEvent('gpnlEquip', 'Select', { Values: JSON.stringify([r]) }); pick(r.P_ID);
                return;
            }
            tr = e.target.closest && e.target.closest('#gpnlEquipDetail tr[data-record]');
            if (tr) {
                [].forEach.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { t.classList.remove('x-selected'); }); tr.classList.add('x-selected');
                detail = JSON.parse(tr.dataset.record);
            }
        });
        document.addEventListener('dblclick', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlEquipDetail tr[data-record]'); if (!tr) return;
            var r = JSON.parse(tr.dataset.record);
            setField('txtDeviceNo', r.DEVICE_ID); setField('txtDeviceName', r.DEVICE_NAME);
            setField('txtPid', r.P_ID); setField('cbxType', r.TYPE); setField('dfStartDate', day(r.START_DATE)); setField('dfEndDate', day(r.END_DATE));
            setField('txtReason', r.REASON); setField('txtRemark', r.REMARK); document.getElementById('WinAdd').style.display = '';
        });
    </script>
</body>
</html>
