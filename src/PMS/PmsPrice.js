// 询价单页共用：单击行选择，双击报价单元格修改（供应商、单价、到货天数、备注），取表格数据
var priceCols = ['MATERIAL_ID', 'MATERIAL_NAME', 'SPEC_DSCR', 'TEXTURE_DSCR', 'SUPPLIER_ID', 'SUPPLIER_NAME', 'PRICE', 'ARRIVAL_DAY', 'REMARK'];
var priceEdit = { SUPPLIER_ID: 1, SUPPLIER_NAME: 1, PRICE: 1, ARRIVAL_DAY: 1, REMARK: 1 };
document.addEventListener('click', function (e) {
    var tr = e.target.closest && e.target.closest('tr[data-record]');
    if (tr) { tr.classList.toggle('x-selected'); tr.style.background = tr.classList.contains('x-selected') ? '#dfe8f6' : ''; }
});
document.addEventListener('dblclick', function (e) {
    var td = e.target.closest && e.target.closest('#gpPriceQueryDetail td'), key = td && priceCols[td.cellIndex];
    if (!key || !priceEdit[key]) return;
    var t = td.parentNode, rec = JSON.parse(t.dataset.record), v = prompt(key, rec[key] == null ? '' : rec[key]);
    if (v != null) { rec[key] = v; t.dataset.record = JSON.stringify(rec); td.textContent = v; }
});
function rows(grid, selected) {
    return [].map.call(document.querySelectorAll('#' + grid + ' tr[data-record]' + (selected ? '.x-selected' : '')), function (t) { return JSON.parse(t.dataset.record); });
}
function savePrices() { App.direct.gpPriceQuerySave(JSON.stringify(rows('gpPriceQueryDetail'))); }
function deleteLines() {
    var r = rows('gpPriceQueryDetail', true);
    if (r.length && confirm('确定删除所选明细？')) r.forEach(function (x) { App.direct.DeletePriceQueryDetail(x.P_ID); });
}
function addSelected() { App.direct.AddPcureQuerySelect(JSON.stringify(rows('gpPriceQuerySelect', true))); }
function chooseDemands(page) {
    var f = document.getElementById('popup');
    f.src = page + '?INQUIRY_ID=' + encodeURIComponent(document.getElementById('hidId').value) + '&DSCR=' + encodeURIComponent(document.getElementById('txtPriceQueryName_input').value);
    f.style.display = '';
}
