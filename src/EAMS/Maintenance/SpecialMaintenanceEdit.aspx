<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SpecialMaintenanceEdit.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.SpecialMaintenanceEditPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>编辑机组</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="rscmagSpMaE" runat="server" />
        <ext:Hidden ID="Department" runat="server" />
        <ext:Panel ID="pnlEdit" runat="server" Title="编辑机组">
            <ext:Panel ID="pnlEditmes" runat="server">
                <ext:TextField ID="txtUnitID" runat="server" FieldLabel="机组编码" />
                <ext:TextField ID="txtUnitName" runat="server" FieldLabel="机组名称" />
                <ext:ComboBox ID="cbxSubsidiaryUnit" runat="server" FieldLabel="所属单位" DisplayField="ORGANIZATION_NAME" ValueField="ORGANIZATION_ID">
                    <ext:Store ID="StoreOrganiz" runat="server" OnLoad="StoreOrganiz_Load" OnReadData="StoreOrganiz_ReadData" />
                </ext:ComboBox>
                <ext:ComboBox ID="cbxPersonID" runat="server" FieldLabel="负责人" DisplayField="USER_NAME" ValueField="USER_ID">
                    <ext:Store ID="storePerson" runat="server" OnLoad="storePerson_Load" OnReadData="storePerson_ReadData" />
                </ext:ComboBox>
                <ext:ComboBox ID="cbxUnitState" runat="server" FieldLabel="状态">
                    <ext:ListItem runat="server" Text="启用" Value="0" />
                    <ext:ListItem runat="server" Text="停用" Value="1" />
                </ext:ComboBox>
            </ext:Panel>
            <ext:GridPanel ID="gplUnit" runat="server" Title="机组设备（点击行选择）">
                <ext:Store ID="storeDeviceInfo" runat="server" OnLoad="storeDeviceInfo_Load" OnReadData="storeDeviceInfo_ReadData">
                    <ext:Model runat="server" IDProperty="P_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
                <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
                <ext:Column runat="server" DataIndex="DEPT_NAME" Text="部门" />
                <ext:RowSelectionModel runat="server" Mode="Multi" />
            </ext:GridPanel>
            <ext:Button ID="btnEditSave" runat="server" Text="保存" Handler="App.direct.btnSave(JSON.stringify(selectedRows()));" />
            <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="if (window.parent.App && window.parent.App.topWindow) window.parent.App.topWindow.close();" />
        </ext:Panel>
    </form>
    <script>
        function selectedRows() { return [].map.call(document.querySelectorAll('#gplUnit tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gplUnit tr[data-record]'); if (!tr) return;
            tr.classList.toggle('x-selected');
            var f = document.forms[0], h = f.elements['gplUnit_selected'] || f.appendChild(Object.assign(document.createElement('input'), { type: 'hidden', name: 'gplUnit_selected' }));
            h.value = selectedRows().map(function (r) { return r.P_ID; }).join(',');
        });
    </script>
</body>
</html>
