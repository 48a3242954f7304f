// 物料管理页面的公共脚本：表格选中行、弹出页面、由 JSON 重建树、读取表格数据
document.addEventListener('click', function (e) {
    var tr = e.target.closest && e.target.closest('tr[data-record]');
    if (tr && !e.target.closest('button,input,a')) tr.classList.toggle('x-selected');
});
// 表格（ID）中选中行的数据
function selectedRecords(gridId) {
    return [].map.call(document.querySelectorAll('#' + gridId + ' tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); });
}
// 弹出页面（本页 iframe），子页面以 window.parent.App.topWindow.close() 关闭，关闭后调用本页的 afterPopup()
var App = window.App || {};
App.topWindow = {
    close: function () { var f = document.getElementById('popup'); if (f) { f.style.display = 'none'; f.src = 'about:blank'; } if (window.afterPopup) afterPopup(); }
};
function popup(url) {
    var f = document.getElementById('popup');
    if (!f) { f = document.createElement('iframe'); f.id = 'popup'; f.style.cssText = 'width:100%;height:520px;border:1px solid #99bbe8'; document.body.appendChild(f); }
    f.src = url; f.style.display = '';
}
function closeSelf() { if (window.parent && window.parent !== window && window.parent.App && window.parent.App.topWindow) window.parent.App.topWindow.close(); }
// 由节点 JSON 重建树（treeId 内的列表）；点击节点调用 onNode(节点数据)，check 为 true 时带勾选框
function loadTree(treeId, nodes, check) {
    var box = document.getElementById(treeId);
    var old = box.querySelector('ul'); if (old) old.remove();
    box.appendChild(treeList(treeId, typeof nodes === 'string' ? JSON.parse(nodes) : nodes, check));
}
function treeList(treeId, nodes, check) {
    var ul = document.createElement('ul');
    nodes.forEach(function (n) {
        var li = document.createElement('li'), rec = {};
        for (var k in n) if (k !== 'children') rec[k] = n[k];
        li.dataset.record = JSON.stringify(rec);
        if (check || n.checked !== undefined) {
            var c = document.createElement('input'); c.type = 'checkbox'; c.name = treeId + '_checked'; c.value = n.id; c.checked = !!n.checked; li.appendChild(c);
        }
        var a = document.createElement('a'); a.textContent = n.text; a.href = '#';
        a.onclick = function () { if (window.onNode) onNode(rec, li); return false; };
        li.appendChild(a);
        if (n.children && n.children.length) li.appendChild(treeList(treeId, n.children, check));
        ul.appendChild(li);
    });
    return ul;
}
// 读取表格的数据（Store 的 OnReadData），可带分页和附加参数（如表头筛选 filterheader）
function readStore(storeId, start, limit, extra) {
    var p = { __DirectEvent: storeId + '.Read', __ExtraParams: JSON.stringify(extra || {}) };
    if (limit) { p.start = start || 0; p.limit = limit; p.page = Math.floor((start || 0) / limit) + 1; }
    return Ext.net.post(p);
}
// 字段的值（下拉框为所选项的值）与下拉框所选项的文字
function val(id) { var e = document.getElementById(id + '_input') || document.getElementById(id); return e ? e.value : ''; }
// 物料选择控件所选的物料ID（下拉项的显示文字）
function chosenId(id) { var s = document.getElementById(id + '_input'); return s && s.selectedIndex > 0 ? s.options[s.selectedIndex].text : ''; }
function txt(id) { var e = document.getElementById(id + '_input'); return e && e.selectedIndex >= 0 ? e.options[e.selectedIndex].text : val(id); }
