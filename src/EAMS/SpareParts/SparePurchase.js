// 备件采购页面的公共脚本：取表格中唯一选中的行；申请列表单选申请（记在 gpnlDemand_selected 中）并读取其明细
function one(grid) { var r = selectedRecords(grid); if (r.length != 1) { alert('请选择一条数据'); return null; } return r[0]; }
function pickDemand() {
    document.addEventListener('click', function (e) {
        var tr = e.target.closest && e.target.closest('#gpnlDemand tr[data-record]'); if (!tr || e.target.closest('button,input,a')) return;
        [].forEach.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { if (t !== tr) t.classList.remove('x-selected'); });
        document.forms[0].elements['gpnlDemand_selected'].value = tr.classList.contains('x-selected') ? JSON.parse(tr.dataset.record).DEMAND_ID : '';
        Ext.net.directEvent('sreDetail', 'Read');
    });
}
