<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UnitSetting.aspx.cs" Inherits="ALSAREL.Site.WMS.Unit.UnitSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>计量单位</title><script src="../wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <div>
            <button type="button" onclick="doEdit()">编辑</button>
            <button type="button" onclick="doEnable(1)">停用</button>
            <button type="button" onclick="doEnable(0)">启用</button>
            排序 <select id="sort" onchange="load()"><option value="">默认</option><option value="UNIT_NAME">名称</option><option value="UNIT_TYPE">类型</option></select>
            <select id="order" onchange="load()"><option value="asc">升序</option><option value="desc">降序</option></select>
            <button type="button" onclick="page > 1 && (page--, load())">上一页</button> <span id="pager"></span>
            <button type="button" onclick="page * 10 < total && (page++, load())">下一页</button>
        </div>
        <div id="grid"><table border="1"><thead><tr><th>编码</th><th>名称</th><th>说明</th><th>类型</th></tr></thead><tbody></tbody></table></div>
        <fieldset><legend id="formTitle">新增计量单位</legend>
            <input type="hidden" id="UNIT_ID" />
            <label>名称 <input id="UNIT_NAME" /></label>
            <label>说明 <input id="UNIT_DSCR" /></label>
            <label>类型 <input id="UNIT_TYPE" /></label>
            <button type="button" onclick="save()">保存</button>
            <button type="button" onclick="clearForm()">新增</button>
        </fieldset>
        <div id="msg"></div>
    </form>
    <script>
        var url = 'UnitSettingService.ashx', page = 1, total = 0;
        function msg(t) { document.getElementById('msg').textContent = t; }
        function load() {
            ashx(url, { action: 'list', rows: 10, page: page, sort: val('sort'), order: val('order') }).then(function (r) {
                total = r.total; document.getElementById('pager').textContent = page + ' / ' + Math.max(1, Math.ceil(total / 10));
                var tb = document.querySelector('#grid tbody'); tb.innerHTML = '';
                r.rows.forEach(function (u) {
                    var tr = document.createElement('tr'); tr.dataset.record = JSON.stringify(u);
                    [u.UNIT_ID, u.UNIT_NAME, u.UNIT_DSCR, u.UNIT_TYPE].forEach(function (v) { var td = document.createElement('td'); td.textContent = v == null ? '' : v; tr.appendChild(td); });
                    tb.appendChild(tr);
                });
            });
        }
        function clearForm() { ['UNIT_ID', 'UNIT_NAME', 'UNIT_DSCR', 'UNIT_TYPE'].forEach(function (f) { setVal(f, ''); }); document.getElementById('formTitle').textContent = '新增计量单位'; }
        function doEdit() { var r = one('grid'); if (!r) return; ['UNIT_ID', 'UNIT_NAME', 'UNIT_DSCR', 'UNIT_TYPE'].forEach(function (f) { setVal(f, r[f]); }); document.getElementById('formTitle').textContent = '编辑计量单位'; }
        function save() {
            ashx(url, { action: val('UNIT_ID') ? 'edit' : 'add', UNIT_ID: val('UNIT_ID'), UNIT_NAME: val('UNIT_NAME'), UNIT_DSCR: val('UNIT_DSCR'), UNIT_TYPE: val('UNIT_TYPE') })
                .then(function (m) { msg(m.msg); if (m.success) { clearForm(); load(); } });
        }
        function doEnable(enable) { var r = one('grid'); if (!r) return; ashx(url, { action: 'delete', id: r.UNIT_ID, enable: enable }).then(function (t) { msg(t == 'ok' ? '操作成功' : '操作失败'); load(); }); }
        load();
    </script>
</body>
</html>
