<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WmsStorage.aspx.cs" Inherits="ALSAREL.Site.WMS.WmsStorage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>仓库</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <div>
            <button type="button" onclick="location.href='AddStorage.aspx'">新增</button>
            <button type="button" onclick="doEdit()">编辑</button>
            <button type="button" onclick="doEnable(1)">停用</button>
            <button type="button" onclick="doEnable(0)">启用</button>
            <label><input type="checkbox" id="chkAll" onchange="load()" />含停用</label>
        </div>
        <div id="grid"><table border="1"><thead><tr><th>编号</th><th>仓库代码</th><th>仓库名称</th><th>备注</th><th>状态</th></tr></thead><tbody></tbody></table></div>
        <div id="msg"></div>
    </form>
    <script>
        var url = 'ashx/WmsStorageManagerService.ashx';
        function load() {
            ashx(url, { action: 'list', isall: document.getElementById('chkAll').checked ? 'all' : '' }).then(function (list) {
                var tb = document.querySelector('#grid tbody'); tb.innerHTML = '';
                list.forEach(function (w) {
                    var tr = document.createElement('tr'); tr.dataset.record = JSON.stringify(w);
                    [w.Warehouse_id, w.Warehouse_code, w.Warehouse_name, w.Warehouse_remark, w.enable == 0 ? '启用' : '停用'].forEach(function (v) {
                        var td = document.createElement('td'); td.textContent = v == null ? '' : v; tr.appendChild(td); });
                    tb.appendChild(tr);
                });
            });
        }
        function doEdit() { var r = one('grid'); if (r) location.href = 'EditStorage.aspx?id=' + r.Warehouse_id; }
        function doEnable(enable) {
            var r = one('grid'); if (!r) return;
            ashx(url, { action: 'delete', id: r.Warehouse_id, enable: enable }).then(function (t) {
                document.getElementById('msg').textContent = t == 'ok' ? '操作成功' : t == 'exist' ? '该仓库下有储位，不能停用' : '操作失败'; load(); });
        }
        load();
    </script>
</body>
</html>
