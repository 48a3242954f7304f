<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MaintenanceCycle.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.MaintenanceCycle" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>保养周期</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnClassification" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <ext:TreePanel ID="tpnlClassification" runat="server" Title="设备分类" Listeners-ItemClick-Handler="setField('hdnClassification', record.data.id); Ext.net.directEvent('sreDevice', 'Read');" />
        <ext:TreePanel ID="tpnlInstitution" runat="server" Title="部门" Listeners-ItemClick-Handler="setField('hdnDepartment', record.data.id); Ext.net.directEvent('sreDevice', 'Read');" />
        <ext:GridPanel ID="gpnlDevice" runat="server" Title="设备保养周期（点击行修改）">
            <ext:Store ID="sreDevice" runat="server" OnReadData="LoadDeviceMaintenanceInfo" />
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="DEPT_NAME" Text="部门" />
            <ext:Column runat="server" DataIndex="MAINTENANCE_CYCLE" Text="保养周期（天）" />
            <ext:Column runat="server" DataIndex="MAINTENANCE_DAYS" Text="每次保养天数" />
            <ext:DateColumn runat="server" DataIndex="LAST_START" Text="上次保养开始" Format="yyyy-MM-dd" />
            <ext:DateColumn runat="server" DataIndex="LAST_END" Text="上次保养结束" Format="yyyy-MM-dd" />
            <ext:DateColumn runat="server" DataIndex="PLAN_START" Text="计划保养开始" Format="yyyy-MM-dd" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
        <div id="editor" style="display:none">
            <b id="editDevice"></b>
            周期（天）<input id="MAINTENANCE_CYCLE" type="number" /> 每次天数<input id="MAINTENANCE_DAYS" type="number" />
            上次开始<input id="LAST_START" type="date" /> 上次结束<input id="LAST_END" type="date" /> 备注<input id="REMARK" />
            <button type="button" onclick="save()">保存</button>
        </div>
    </form>
    <script>
        function setField(id, v) { document.forms[0].elements[id].value = v == null ? '' : v; }
        function day(v) { return v ? String(v).substring(0, 10) : ''; }
        var keys = ['MAINTENANCE_CYCLE', 'MAINTENANCE_DAYS', 'LAST_START', 'LAST_END', 'REMARK'], device = null;
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlDevice tr[data-record]'); if (!tr) return;
            device = JSON.parse(tr.dataset.record); document.getElementById('editDevice').textContent = device.DEVICE_NO + ' ' + device.DEVICE_NAME;
            keys.forEach(function (k) { document.getElementById(k).value = k.indexOf('LAST') == 0 ? day(device[k]) : (device[k] == null ? '' : device[k]); });
            document.getElementById('editor').style.display = '';
        });
        function save() {
            var v = {}; keys.forEach(function (k) { var x = document.getElementById(k).value; v[k] = x === '' ? null : x; });
            App.direct.SaveMaintanenceCycle(device.P_ID, v).then(function (ok) { if (ok) Ext.net.directEvent('sreDevice', 'Read'); else alert('保存失败'); });
        }
    </script>
</body>
</html>
