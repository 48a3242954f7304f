// 销售管理页面共用：表格行的点选、所选记录、弹出子页面、读取与保存表格数据
var App = window.App || {};
document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr && !e.target.closest('button')) tr.classList.toggle('x-selected'); });
// 表格中所选记录（可限定表格）
function selectedRecords(gridId) { return [].map.call(document.querySelectorAll((gridId ? '#' + gridId + ' ' : '') + 'tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
function selectedOne(gridId, msg) { var r = selectedRecords(gridId); if (r.length != 1) { alert(msg || '请选择一条记录'); return null; } return r[0]; }
// 所选记录的主键写入 <表格ID>_selected，随请求提交
function postSelected(gridId, key) {
    var f = document.forms[0], i = f.elements[gridId + '_selected'];
    if (!i) { i = document.createElement('input'); i.type = 'hidden'; i.name = gridId + '_selected'; f.appendChild(i); }
    i.value = selectedRecords(gridId).map(function (r) { return r[key]; }).join(',');
    return i.value;
}
function readStore(storeId) { return Ext.net.directEvent(storeId, 'Read'); }
// 保存表格记录：action 为 create / update / destroy
function syncStore(storeId, action, records) { return Ext.net.post({ __DirectEvent: storeId + '.Sync', action: action, data: JSON.stringify(records) }); }
// 子页面在本页的框中打开，“关闭”后刷新本页表格（onPopupClosed）
function popup(url) {
    var f = document.getElementById('popup'), b = document.getElementById('popupClose');
    if (!b) { b = document.createElement('button'); b.type = 'button'; b.id = 'popupClose'; b.textContent = '关闭'; b.onclick = function () { App.topWindow.close(); }; f.parentNode.insertBefore(b, f); }
    f.src = url; f.style.display = b.style.display = '';
}
App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = document.getElementById('popupClose').style.display = 'none'; f.src = 'about:blank'; if (window.onPopupClosed) onPopupClosed(); } };
function subPage(url, menuId) { return url + (url.indexOf('?') < 0 ? '?' : '&') + 'ID=' + encodeURIComponent(menuId || ''); }
// 流程图：流程实例的各步骤与办理记录
function ViewProcess(id) { if (id && typeof id == 'object') id = id.PROCESSINSTANCEID; if (!id) return; popup('../ProcessView.ashx?ProcessInstanceID=' + id); }
// 表单值写成对象（name 为控件ID）
function formValues(ids) { var o = {}; ids.forEach(function (id) { var e = document.forms[0].elements[id]; o[id] = e ? e.value : ''; }); return o; }
