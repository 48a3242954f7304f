<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditStorage.aspx.cs" Inherits="ALSAREL.Site.WMS.EditStorage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>编辑仓库</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <label>仓库代码 <input id="editWarehouse_code" /></label>
        <label>仓库名称 <input id="editWarehouse_name" /></label>
        <label>备注 <input id="editWarehouse_remark" /></label>
        <button type="button" onclick="save()">保存</button>
        <button type="button" onclick="location.href='WmsStorage.aspx'">返回</button>
        <div id="msg"></div>
    </form>
    <script>
        var url = 'ashx/WmsStorageManagerService.ashx', id = new URLSearchParams(location.search).get('id');
        ashx(url, { action: 'list', isall: 'all' }).then(function (list) {
            list.filter(function (w) { return w.Warehouse_id == id; }).forEach(function (w) {
                setVal('editWarehouse_code', w.Warehouse_code); setVal('editWarehouse_name', w.Warehouse_name); setVal('editWarehouse_remark', w.Warehouse_remark); });
        });
        function save() {
            ashx(url, { action: 'edit', id: id, editWarehouse_code: val('editWarehouse_code'), editWarehouse_name: val('editWarehouse_name'), editWarehouse_remark: val('editWarehouse_remark') })
                .then(function (m) { document.getElementById('msg').textContent = m.msg; if (m.success) location.href = 'WmsStorage.aspx'; });
        }
    </script>
</body>
</html>
