// 采购列表页共用：单击行选择，选中行数据，打开订单编辑页与合同打印，查看采购项明细
document.addEventListener('click', function (e) {
    var tr = e.target.closest && e.target.closest('tr[data-record]');
    if (tr) { tr.classList.toggle('x-selected'); tr.style.background = tr.classList.contains('x-selected') ? '#dfe8f6' : ''; }
});
function rows(grid, selected) {
    return [].map.call(document.querySelectorAll('#' + grid + ' tr[data-record]' + (selected ? '.x-selected' : '')), function (t) { return JSON.parse(t.dataset.record); });
}
function one(grid) { var r = rows(grid, true); if (r.length != 1) { alert('请选择一条数据'); return null; } return r[0]; }
function openOrder(id, isSubmit) {
    location.href = detailPage + '?orderId=' + encodeURIComponent(id) + '&orderType=' + orderType + '&isSubmit=' + isSubmit + '&ID=' + encodeURIComponent(document.getElementById('hidOrderAddPageID').value);
}
function doAdd() { openOrder('', 'NOSUBMIT'); }
function doEdit() { var r = one('gpOrder'); if (r) openOrder(r.ORDER_ID, 'NOSUBMIT'); }
function doDelete() {
    var ids = rows('gpOrder', true).map(function (r) { return r.ORDER_ID; });
    if (ids.length && confirm('确定删除所选订单？')) { document.getElementById('gpOrder_selected').value = ids.join(','); App.direct.DeleteOrders(); }
}
function doView() { var r = one('gpOrderSubmit'); if (r) openOrder(r.ORDER_ID, 'SUBMIT'); }
function doPrint() { var r = one('gpOrderSubmit'); if (r) window.open('PmsContractReport.aspx?CONTRACT_ID=' + encodeURIComponent(r.ORDER_ID)); }
function showDetail(grid, method) {
    var r = one(grid);
    if (r) App.direct[method]({ orderId: r.ORDER_ID }).then(function (html) { document.getElementById('orderDetail').innerHTML = html; });
}
