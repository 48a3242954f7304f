// 生产管理页面共用：任务树的勾选、刷新与点选
var App = window.App || {};
function esc(s) { return String(s == null ? '' : s).replace(/&/g, '&amp;').replace(/"/g, '&quot;').replace(/</g, '&lt;'); }
// 勾选的任务号，形如 "a|b|"
function checkedIds(treeId) { return [].map.call(document.querySelectorAll('#' + treeId + ' input[type=checkbox]:checked'), function (c) { return c.value + '|'; }).join(''); }
function nodesHtml(nodes, name) {
    return '<ul>' + nodes.map(function (n) {
        var rec = {}; for (var k in n) if (k != 'children') rec[k] = n[k];
        return '<li data-record="' + esc(JSON.stringify(rec)) + '">' + (n.checked === undefined ? '' : '<input type="checkbox" name="' + name + '_checked" value="' + esc(n.id) + '"' + (n.checked ? ' checked' : '') + '>')
            + '<a>' + esc(n.text) + '</a>' + (n.children ? nodesHtml(n.children, name) : '') + '</li>';
    }).join('') + '</ul>';
}
// 以 DirectMethod 返回的节点 JSON 重画树
function renderTree(treeId, json) { var box = document.getElementById(treeId), ul = box.querySelector('ul'); if (ul) ul.remove(); box.insertAdjacentHTML('beforeend', nodesHtml(JSON.parse(json), treeId)); }
// 对勾选的任务执行 method，然后刷新各树（refresh：{树ID: 刷新方法名}）
function treeAction(treeId, method, refresh) {
    var ids = checkedIds(treeId);
    if (!ids) { alert('请勾选任务'); return; }
    return App.direct[method](ids).then(function () { refreshTrees(refresh); });
}
function refreshTrees(refresh) { for (var id in refresh) (function (id) { App.direct[refresh[id]]().then(function (json) { renderTree(id, json); }); })(id); }
// 选中节点随表单提交（<树ID>_selected）
function setSelected(treeId, record) {
    var f = document.getElementsByName(treeId + '_selected')[0];
    if (!f) { f = document.createElement('input'); f.type = 'hidden'; f.name = treeId + '_selected'; document.forms[0].appendChild(f); }
    f.value = JSON.stringify(record);
}
function selectFirstChecked(treeId) { var c = document.querySelector('#' + treeId + ' input[type=checkbox]:checked'); if (c) setSelected(treeId, JSON.parse(c.parentNode.dataset.record)); }
// 点选任务：window.selected 为节点数据
document.addEventListener('click', function (e) {
    var a = e.target.closest && e.target.closest('li[data-record] > a'); if (!a) return;
    [].forEach.call(document.querySelectorAll('li.x-selected'), function (li) { li.classList.remove('x-selected'); });
    a.parentNode.classList.add('x-selected'); window.selected = JSON.parse(a.parentNode.dataset.record);
    if (window.onTaskSelect) onTaskSelect(window.selected);
});
// 甘特图（表格形式）：任务与工序的计划起止日期可改并保存；勾选任务下达指令
function d10(ms) { var d = new Date(ms); return new Date(d.getTime() - d.getTimezoneOffset() * 60000).toISOString().substring(0, 10); }
function showGantt(json) {
    var g = JSON.parse(json), rows = g.tasks.map(function (t) {
        return '<tr data-id="' + esc(t.id) + '" data-type="' + t.type + '"><td>' + (t.level == 0 ? '<input type="checkbox" class="gantt-task" value="' + esc(t.id) + '">' : '') + '</td><td>' + (t.level ? '&nbsp;&nbsp;' : '') + esc(t.name)
            + '</td><td><input type="date" class="s" value="' + d10(t.start) + '"></td><td><input type="date" class="e" value="' + d10(t.end) + '"></td><td>' + t.duration
            + '</td><td><input class="d" value="' + esc(t.depends) + '"></td><td><button type="button" onclick="saveRow(this)">保存</button></td></tr>';
    });
    document.getElementById('gantt').innerHTML = '<table border="1"><tr><th></th><th>任务/工序</th><th>计划开始</th><th>计划结束</th><th>工期(天)</th><th>前置</th><th></th></tr>' + rows.join('') + '</table>';
}
function saveRow(b) {
    var tr = b.closest('tr');
    App.direct.SaveTaskDate(tr.dataset.id, tr.querySelector('.s').value, tr.querySelector('.e').value, tr.querySelector('.d').value, tr.dataset.type)
        .then(function (ok) { if (!ok) alert('保存失败'); reloadGantt(); });
}
function reloadGantt() { App.direct.GetTaskJson().then(showGantt); }
function sendInstruction() {
    var ids = [].map.call(document.querySelectorAll('.gantt-task:checked'), function (c) { return c.value; }).join('|');
    if (!ids) { alert('请勾选任务'); return; }
    App.direct.SendInstruction(ids).then(reloadGantt);
}
