// 设备维修保养、故障页面公用脚本：表格行选择、弹出窗口（App.topWindow）、表单字段合为 JSON
document.addEventListener('click', function (e) {
    var tr = e.target.closest && e.target.closest('tr[data-record]');
    if (!tr) return;
    [].forEach.call(tr.closest('table').querySelectorAll('tr.x-selected'), function (x) { if (x != tr && !e.ctrlKey) { x.classList.remove('x-selected'); x.style.background = ''; } });
    tr.classList.toggle('x-selected');
    tr.style.background = tr.classList.contains('x-selected') ? '#dfe8f6' : '';
});
function selectedRecords() {
    return [].map.call(document.querySelectorAll('tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); });
}
function selectedRecord() {
    var r = selectedRecords();
    if (r.length != 1) { alert('请选择一条记录'); return null; }
    return r[0];
}
function popup(url) {
    var f = document.getElementById('popup');
    if (!f) { f = document.createElement('iframe'); f.id = 'popup'; f.style.cssText = 'width:100%;height:520px;border:1px solid #99bbe8'; document.body.appendChild(f); }
    f.src = url; f.style.display = '';
}
var App = window.App || {};
App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; if (window.refresh) refresh(); } };
function refreshTree() { location.reload(); }
function reload(store) { return Ext.net.directEvent(store, 'Read'); }
// 选中的行以 JSON 交给页面的 Delete 方法
function deleteRows(method) {
    var r = selectedRecords();
    if (!r.length) alert('请选择要删除的记录');
    else if (confirm('确定删除选中的 ' + r.length + ' 条记录？')) App.direct[method || 'Delete'](JSON.stringify(r));
}
// 表单中有 Name 的字段合为 JSON 写入 hdnJson（target 缺省）；keys 为另取自隐藏字段的值 {列名: 字段ID}
function fillJson(form, keys, target) {
    var o = {};
    [].forEach.call(document.querySelectorAll('#' + form + ' [data-name]'), function (i) { if (i.value !== '' || target) o[i.dataset.name] = i.value; });
    for (var k in keys || {}) o[k] = document.getElementById(keys[k]).value;
    document.getElementById(target || 'hdnJson').value = JSON.stringify(o);
}
