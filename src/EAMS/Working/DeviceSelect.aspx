<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceSelect.aspx.cs" Inherits="ALSAREL.Site.EAMS.Working.DeviceSelect" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>选择设备</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager runat="server" />
        <ext:Hidden ID="hdnDeviceClassification" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <ext:Hidden ID="hidApplyId" runat="server" />
        <ext:Hidden ID="hidApplyName" runat="server" />
        <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备分类" Listeners-ItemClick-Handler="setField('hdnDeviceClassification', record.data.id);" />
        <ext:TreePanel ID="tpnlInstitution" runat="server" Title="部门" Listeners-ItemClick-Handler="setField('hdnDepartment', record.data.id);" />
        <ext:GridPanel ID="gpnlDeviceSelect" runat="server" Title="设备（勾选后添加到申请）">
            <ext:Toolbar ID="Toolbar1" runat="server">
                <ext:Button ID="btnAdd" runat="server" Text="添加到申请" Handler="add()" />
            </ext:Toolbar>
            <ext:Store ID="sreDevice" runat="server" OnReadData="InitAllDevice"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="DEPT_NAME" Text="所属单位" />
            <ext:Column runat="server" DataIndex="EQ_ID" Text="所属装置" />
            <ext:Column runat="server" DataIndex="RUNNING_STATUS" Text="运行状态" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:CheckboxSelectionModel ID="CheckboxSelectionModel2" runat="server" Mode="Multi" />
        </ext:GridPanel>
    </form>
    <script>
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function add() {
            var rows = [].map.call(document.querySelectorAll('#gpnlDeviceSelect tr.x-selected'), function (t) {
                var r = JSON.parse(t.dataset.record), o = {};
                ['DEPT_ID', 'EQ_ID', 'DEVICE_NO', 'DEVICE_NAME', 'RUNNING_STATUS'].forEach(function (k) { o[k] = r[k] == null ? '' : String(r[k]); });
                return o;
            });
            if (!rows.length) { alert('请选择设备'); return; }
            App.direct.AddDeviceSelect(JSON.stringify(rows));
        }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlDeviceSelect tr[data-record]'); if (tr) tr.classList.toggle('x-selected');
        });
    </script>
</body>
</html>
