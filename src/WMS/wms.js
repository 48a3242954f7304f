// 仓储页面的公共脚本：表格选行、取选中记录、调用一般处理程序、明细表格增删行
document.addEventListener('click', function (e) {
    var tr = e.target.closest && e.target.closest('tr[data-record]');
    if (tr && !e.target.closest('a,button,input')) { tr.classList.toggle('x-selected'); tr.style.background = tr.classList.contains('x-selected') ? '#dfe8f6' : ''; }
});
function rows(grid) { return [].map.call(document.querySelectorAll('#' + grid + ' tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
function allRows(grid) { return [].map.call(document.querySelectorAll('#' + grid + ' tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
function one(grid) { var r = rows(grid); if (r.length != 1) { alert('请选择一条数据'); return null; } return r[0]; }
function val(id) { var e = document.getElementById(id + '_input') || document.getElementById(id); return e ? e.value : ''; }
function setVal(id, v) { var e = document.getElementById(id + '_input') || document.getElementById(id); if (e) e.value = v == null ? '' : v; }
// 一般处理程序：action 及表单字段，答复为 JSON 或文本
function ashx(url, fields) {
    var d = new URLSearchParams();
    for (var k in fields) d.set(k, fields[k] == null ? '' : fields[k]);
    return fetch(url, { method: 'POST', body: d, credentials: 'same-origin' }).then(function (r) { return r.text(); })
        .then(function (t) { try { return JSON.parse(t); } catch (e) { return t; } });
}
// 在表格末尾加一行：cols 为各列的字段名
function addRow(grid, rec, cols) {
    var table = document.querySelector('#' + grid + ' table');
    var tr = document.createElement('tr');
    tr.dataset.record = JSON.stringify(rec);
    cols.forEach(function (c) { var td = document.createElement('td'); td.textContent = rec[c] == null ? '' : rec[c]; tr.appendChild(td); });
    table.appendChild(tr);
}
function removeSelected(grid) { document.querySelectorAll('#' + grid + ' tr.x-selected[data-record]').forEach(function (t) { t.remove(); }); }
