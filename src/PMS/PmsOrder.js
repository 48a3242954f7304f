// 采购订单编辑页共用：单击行勾选采购项（FLAG），双击可改的单元格修改，保存，上传附件
function mark() {
    [].forEach.call(document.querySelectorAll('#gpOrder tr[data-record]'), function (t) {
        var on = JSON.parse(t.dataset.record).FLAG == 'true';
        t.classList.toggle('x-selected', on); t.style.background = on ? '#dfe8f6' : '';
    });
}
function setRecord(t, rec) { t.dataset.record = JSON.stringify(rec); mark(); }
document.addEventListener('click', function (e) {
    var t = e.target.closest && e.target.closest('#gpOrder tr[data-record]');
    if (t) { var rec = JSON.parse(t.dataset.record); rec.FLAG = rec.FLAG == 'true' ? 'false' : 'true'; setRecord(t, rec); }
});
document.addEventListener('dblclick', function (e) {
    var td = e.target.closest && e.target.closest('#gpOrder td'), t = td && td.parentNode, key = td && editCols[td.cellIndex];
    if (!key) return;
    var rec = JSON.parse(t.dataset.record), v = prompt(key, rec[key] == null ? '' : rec[key]);
    if (v != null) { rec[key] = v; rec.FLAG = 'true'; td.textContent = v; setRecord(t, rec); }
});
function records(flagged) {
    return [].map.call(document.querySelectorAll('#gpOrder tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); })
        .filter(function (r) { return !flagged || r.FLAG == 'true'; });
}
function saveOrder() { App.direct.SaveGridOrderAdd(JSON.stringify(records(!postAll))); }
function deleteDemand() {
    var r = records(true);
    if (r.length != 1) alert('请勾选一条采购项'); else if (confirm('确定删除该采购需求？')) App.direct.Delete(r[0].DEMAND_ID);
}
function upload() {
    var d = new FormData(document.forms[0]);
    d.set('__DirectEvent', 'MultiUpload1.FileUpload');
    fetch(location.href, { method: 'POST', body: d, credentials: 'same-origin' }).then(function (r) { return r.json(); }).then(Ext.net.apply);
}
new MutationObserver(mark).observe(document.body, { childList: true, subtree: true });
mark();
