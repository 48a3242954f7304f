// 订单表单页面共用（订单录入、设计、确认、查看）：选择客户、产品、备件，产品行与备件的维护，发行
function el(id) { return document.forms[0].elements[id]; }
function showWin(winId, storeId) { document.getElementById(winId).style.display = ''; if (storeId) readStore(storeId); }
function hideWin(winId) { document.getElementById(winId).style.display = 'none'; }
function pick(gridId, fn) {
    document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('#' + gridId + ' tr[data-record]'); if (tr) fn(JSON.parse(tr.dataset.record)); });
}
pick('gpnlCustomer', function (r) { el('tfdCustomer').value = r.CUSTOMER_CH_NAME || ''; el('tfdContactor').value = r.CUSTOMER_CONTACTOR || ''; el('tfdTelephone').value = r.CUSTOMER_TEL || ''; hideWin('winCustomerSelect'); });
pick('gpnlProduct', function (r) { el('tfdMaterialID').value = r.MATERIAL_ID || ''; el('tfdMaterialName').value = r.MATERIAL_NAME || ''; el('tfdMaterialDscr').value = r.MATERIAL_DSCR || ''; hideWin('winDetailSelect'); });
// 产品行：修改打开产品窗口（服务端填表），删除
function editDetail() { var r = selectedOne('gpnlOrderDetail', '请选择一个产品'); if (r) Ext.net.directEvent('gpnlOrderDetail', 'Command', { P_ID: r.P_ID }); }
function deleteDetail() { var r = selectedOne('gpnlOrderDetail', '请选择一个产品'); if (r && confirm('确定删除该产品？')) App.direct.DeleteDetail(r.P_ID); }
// 备件：所选物料加为备件（数量 1），修改数量，删除
function addAccessories() {
    var rs = selectedRecords('gpnlMaterial').map(function (m) { return { MATERIAL_ID: m.MATERIAL_ID, MATERIAL_NAME: m.MATERIAL_NAME, SPEC_DSCR: m.SPEC_DSCR, MATERIAL_NUM: 1 }; });
    if (!rs.length) { alert('请选择物料'); return; }
    App.direct.CheckOrder().then(function (ok) {
        if (ok != '1') { alert('请先保存订单'); return; }
        syncStore('sreAccessory', 'create', rs).then(function () { hideWin('winMaterial'); readStore('sreAccessory'); });
    });
}
function editAccessory() {
    var r = selectedOne('gpnlAccessory', '请选择一个备件'); if (!r) return;
    var n = prompt('数量', r.MATERIAL_NUM); if (n == null) return;
    var old = r.MATERIAL_NUM; r.MATERIAL_NUM = n;
    App.direct.Edit(r.P_ID, 'MATERIAL_NUM', String(old), n, JSON.stringify(r)).then(function () { readStore('sreAccessory'); });
}
function deleteAccessory() { var r = selectedOne('gpnlAccessory', '请选择一个备件'); if (r && confirm('确定删除该备件？')) App.direct.DeleteAccessory(r.P_ID); }
// 发行：-1 未发行，0 流程出错，1 成功
function publish(method) {
    App.direct[method]().then(function (r) {
        if (r == '1') { alert('操作成功'); if (window.parent && window.parent.App && window.parent.App.topWindow) window.parent.App.topWindow.close(); }
        else if (r == '0') alert('流程启动失败');
    });
}
