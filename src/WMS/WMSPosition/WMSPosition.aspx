<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WMSPosition.aspx.cs" Inherits="ALSAREL.Site.WMS.WMSPosition.WMSPosition" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>储位</title><script src="../wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ul id="tree"></ul>
        <div>
            <label><input type="checkbox" id="chkAll" onchange="load()" />含停用</label>
            <button type="button" onclick="doEdit()">编辑</button>
            <button type="button" onclick="doEnable(1)">停用</button>
            <button type="button" onclick="doEnable(0)">启用</button>
        </div>
        <div id="grid"><table border="1"><thead><tr><th>储位代码</th><th>描述</th><th>类型</th><th>容量</th><th>单位</th><th>备注</th><th>状态</th></tr></thead><tbody></tbody></table></div>
        <fieldset><legend id="formTitle">新增储位</legend>
            <input type="hidden" id="Position_id" />
            <label>储位代码 <input id="Position_code" /></label>
            <label>描述 <input id="Position_desr" /></label>
            <label>类型 <input id="Position_type" /></label>
            <label>容量 <input id="Position_capacity" /></label>
            <label>单位 <select id="unit"></select></label>
            <label>备注 <input id="Position_remark" /></label>
            <button type="button" onclick="save()">保存</button>
            <button type="button" onclick="clearForm()">新增</button>
        </fieldset>
        <div id="msg"></div>
    </form>
    <script>
        var url = 'WmsPositionManagerService.ashx', warehouse = null;
        function msg(t) { document.getElementById('msg').textContent = t; }
        ashx(url, { action: 'listtojosn' }).then(function (list) {
            var ul = document.getElementById('tree');
            list.forEach(function (n) {
                var li = document.createElement('li'); var a = document.createElement('a'); a.href = '#'; a.textContent = n.text;
                a.onclick = function () { warehouse = n.id; document.querySelectorAll('#tree a').forEach(function (x) { x.style.fontWeight = ''; }); a.style.fontWeight = 'bold'; load(); return false; };
                li.appendChild(a); ul.appendChild(li);
            });
        });
        ashx(url, { action: 'unit' }).then(function (list) {
            var s = document.getElementById('unit');
            list.forEach(function (u) { var o = document.createElement('option'); o.value = u.value; o.textContent = u.text; s.appendChild(o); });
        });
        function load() {
            if (warehouse == null) return;
            ashx(url, { action: 'list', Warehouse_id: warehouse, isall: document.getElementById('chkAll').checked ? 'all' : '' }).then(function (list) {
                var tb = document.querySelector('#grid tbody'); tb.innerHTML = '';
                list.forEach(function (p) {
                    var tr = document.createElement('tr'); tr.dataset.record = JSON.stringify(p);
                    [p.Position_code, p.Position_desr, p.Position_type, p.Position_capacity, p.Position_capacity_unit_id, p.Position_remark, p.enable == 0 ? '启用' : '停用'].forEach(function (v) {
                        var td = document.createElement('td'); td.textContent = v == null ? '' : v; tr.appendChild(td); });
                    tb.appendChild(tr);
                });
            });
        }
        function clearForm() { ['Position_id', 'Position_code', 'Position_desr', 'Position_type', 'Position_capacity', 'Position_remark'].forEach(function (f) { setVal(f, ''); }); document.getElementById('formTitle').textContent = '新增储位'; }
        function doEdit() {
            var r = one('grid'); if (!r) return;
            ashx(url, { action: 'geteditinfo', Position_id: r.Position_id }).then(function (p) {
                ['Position_id', 'Position_code', 'Position_desr', 'Position_type', 'Position_capacity', 'Position_remark'].forEach(function (f) { setVal(f, p[f]); });
                setVal('unit', p.Position_capacity_unit_id); document.getElementById('formTitle').textContent = '编辑储位';
            });
        }
        function save() {
            if (warehouse == null) { msg('请先选择仓库'); return; }
            var edit = val('Position_id') != '';
            var f = { action: edit ? 'edit' : 'add', Warehouse_id: warehouse, Position_id: val('Position_id'), Position_code: val('Position_code'), Position_desr: val('Position_desr'),
                Position_type: val('Position_type'), Position_capacity: val('Position_capacity') };
            if (edit) { f.Position_capacity_unit_id = val('unit'); f.Position_remark = val('Position_remark'); }
            else { f.addtxtPosition_capacity_unit_id = val('unit'); f.addPosition_remark = val('Position_remark'); }
            ashx(url, f).then(function (m) { msg(m.msg); if (m.success) { clearForm(); load(); } });
        }
        function doEnable(enable) {
            var r = one('grid'); if (!r) return;
            ashx(url, { action: 'delete', id: r.Position_id, enable: enable }).then(function (t) { msg(t == 'ok' ? '操作成功' : '操作失败'); load(); });
        }
    </script>
</body>
</html>
