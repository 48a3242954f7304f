<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SpecialMaintenance.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.SpecialMaintenancePage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>特护机组</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <ext:TreePanel ID="tpnlInstitution" runat="server" Title="组织机构（点击部门查看机组）"
            Listeners-ItemClick-Handler="setField('hdnDepartment', record.data.id); Ext.net.directEvent('storeSpecialUnit', 'Read');" />
        <ext:GridPanel ID="gpnlSpecialUnit" runat="server" Title="机组（点击行查看）">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnAdd" runat="server" Text="新增" Handler="if (!field('hdnDepartment')) alert('请选择组织机构'); else popup('SpecialMaintenanceAdd.aspx?Department=' + encodeURIComponent(field('hdnDepartment')));" />
                <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="if (!unit) alert('请选择机组'); else popup('SpecialMaintenanceEdit.aspx?UNIT_ID=' + encodeURIComponent(unit.UNIT_ID) + '&Department=' + encodeURIComponent(unit.SUBSIDIARY_UNIT));" />
                <ext:Button ID="btnDelete" runat="server" Text="删除" Handler="if (unit && confirm('确定删除机组？')) App.direct.Delete(JSON.stringify([unit])).then(function () { Ext.net.directEvent('storeSpecialUnit', 'Read'); });" />
                <ext:Button ID="btnMachineGroupSave" runat="server" Text="刷新" OnClick="btnMachineGroupSave_Click" />
            </ext:Toolbar>
            <ext:Store ID="storeSpecialUnit" runat="server" OnReadData="storeSpecialUnit_ReadData" AutoLoad="false" />
            <ext:Column runat="server" DataIndex="UNIT_ID" Text="机组编码" />
            <ext:Column runat="server" DataIndex="UNIT_NAME" Text="机组名称" />
            <ext:Column runat="server" DataIndex="SUBSIDIARY_UNIT_NAME" Text="所属单位" />
            <ext:Column runat="server" DataIndex="PERSON_NAME" Text="负责人" />
            <ext:Column runat="server" DataIndex="UNIT_STATE" Text="状态" />
        </ext:GridPanel>
        <ext:Panel ID="tplSpecialMaintenance" runat="server" Title="机组信息" Hidden="true">
            <ext:TextField ID="txtGroupID" runat="server" FieldLabel="机组编码" ReadOnly="true" />
            <ext:TextField ID="txtGroupName" runat="server" FieldLabel="机组名称" ReadOnly="true" />
            <ext:TextField ID="txtSubsidiaryUnit" runat="server" FieldLabel="所属单位" ReadOnly="true" />
            <ext:ComboBox ID="cbxPersonID" runat="server" FieldLabel="负责人" DisplayField="USER_NAME" ValueField="USER_ID">
                <ext:Store ID="storePerson" runat="server" OnLoad="storePerson_Load" OnReadData="storePerson_ReadData" />
            </ext:ComboBox>
            <ext:TextField ID="txtCreateUser" runat="server" FieldLabel="创建人" ReadOnly="true" />
            <ext:DateField ID="dtfCreateDate" runat="server" FieldLabel="创建时间" />
            <ext:GridPanel ID="gpnlDeviceInfo" runat="server" Title="机组设备">
                <ext:Store ID="storeDeviceInfo" runat="server" />
                <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
                <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
                <ext:Column runat="server" DataIndex="DEPT_NAME" Text="部门" />
            </ext:GridPanel>
            <ext:Button ID="btnSave" runat="server" Text="关闭" OnClick="btnSave_Click" Handler="document.getElementById('tplSpecialMaintenance').style.display = 'none';" />
        </ext:Panel>
        <iframe id="popup" style="width:100%;height:520px;border:0;display:none"></iframe>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        var unit = null, App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; Ext.net.directEvent('storeSpecialUnit', 'Read'); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlSpecialUnit tr[data-record]'); if (!tr) return;
            [].forEach.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { t.classList.remove('x-selected'); }); tr.classList.add('x-selected');
            unit = JSON.parse(tr.dataset.record); App.direct.showSouthTpl(JSON.stringify([unit]));
        });
    </script>
</body>
</html>
