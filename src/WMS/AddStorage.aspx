<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddStorage.aspx.cs" Inherits="ALSAREL.Site.WMS.AddStorage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>新增仓库</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <label>仓库代码 <input id="Warehouse_code" /></label>
        <label>仓库名称 <input id="Warehouse_name" /></label>
        <label>备注 <input id="Warehouse_remark" /></label>
        <button type="button" onclick="save()">保存</button>
        <button type="button" onclick="location.href='WmsStorage.aspx'">返回</button>
        <div id="msg"></div>
    </form>
    <script>
        function save() {
            ashx('ashx/WmsStorageManagerService.ashx', { action: 'add', Warehouse_code: val('Warehouse_code'), Warehouse_name: val('Warehouse_name'), Warehouse_remark: val('Warehouse_remark') })
                .then(function (m) { document.getElementById('msg').textContent = m.msg; if (m.success) location.href = 'WmsStorage.aspx'; });
        }
    </script>
</body>
</html>
