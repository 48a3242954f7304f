// 生产报工页面公用脚本：表格行选择、弹出窗口（App.topWindow）、刷新表格
document.addEventListener('click', function (e) {
    var tr = e.target.closest && e.target.closest('tr[data-record]');
    if (!tr) return;
    var table = tr.closest('table');
    [].forEach.call(table.querySelectorAll('tr.x-selected'), function (x) { if (x != tr && !e.ctrlKey) { x.classList.remove('x-selected'); x.style.background = ''; } });
    tr.classList.toggle('x-selected');
    tr.style.background = tr.classList.contains('x-selected') ? '#dfe8f6' : '';
    if (window.rowSelected && tr.classList.contains('x-selected')) rowSelected(tr.closest('.x-gridpanel').id, JSON.parse(tr.dataset.record));
});
function selectedRecords(grid) {
    return [].map.call(document.querySelectorAll((grid ? '#' + grid + ' ' : '') + 'tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); });
}
function selectedRecord(grid) {
    var r = selectedRecords(grid);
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
function refreshTree() { if (window.refresh) refresh(); }
function reload(store) { return Ext.net.directEvent(store, 'Read'); }
// 导入页：文件以 multipart 提交到按钮的 DirectEvent；导入前把预览表格的行写入 hdnJson
function upload(button) {
    var d = new FormData(document.forms[0]);
    d.set('__EVENTTARGET', ''); d.set('__DirectEvent', button + '.Click');
    return fetch(location.href, { method: 'POST', body: d, credentials: 'same-origin' }).then(function (r) { return r.json(); }).then(Ext.net.apply);
}
function fillJson() {
    document.getElementById('hdnJson').value = JSON.stringify([].map.call(document.querySelectorAll('#gpnlDataDetail tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); }));
}
