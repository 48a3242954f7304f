<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SparePartsStorage.aspx.cs" Inherits="ALSAREL.Site.EAMS.SpareParts.SparePartsStorage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>备件入库</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <ext:Hidden ID="hdnSelecedList" runat="server" />
        <ext:GridPanel ID="gpnlPurchaseList" runat="server" Title="待入库采购清单（选一张后查看明细或入库）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="明细" Handler="showList()" />
                <ext:Button runat="server" Text="清单入库" Handler="purchaseStorage()" />
            </ext:Toolbar>
            <ext:Store ID="srePurchaseList" runat="server" OnReadData="BindPurchaseList"><ext:Model runat="server" IDProperty="PURCHASE_NO" /></ext:Store>
            <ext:Column runat="server" DataIndex="PURCHASE_NO" Text="清单号" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="日期" />
        </ext:GridPanel>
        <div id="details"></div>
        <ext:GridPanel ID="gpnlPurchaseListDetail" runat="server" Title="清单明细">
            <ext:Store ID="srePurchaseListDetail" runat="server" OnReadData="BindPurchaseListDetail"><ext:Model runat="server" IDProperty="ATTACHMENT_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="ATTACHMENT_NO" Text="备件编码" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NAME" Text="备件名称" />
            <ext:Column runat="server" DataIndex="SPEC" Text="规格" />
            <ext:Column runat="server" DataIndex="PURCHASE_NUM" Text="数量" />
        </ext:GridPanel>
        <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备（点击设备筛选备件）"
            Listeners-ItemClick-Handler="setField('hdnDeviceID', record.data.TYPE == 'DEVICE' ? record.data.id : ''); Ext.net.directEvent('sreSpareParts', 'Read');" />
        <ext:GridPanel ID="gpnlSpareParts" runat="server" Title="备件（选中后手动入库）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="手动入库" Handler="manuelStorage()" />
            </ext:Toolbar>
            <ext:Store ID="sreSpareParts" runat="server" OnReadData="BindSpareParts"><ext:Model runat="server" IDProperty="ATTACHMENT_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="ATTACHMENT_NO" Text="编码" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="SPEC" Text="规格" />
            <ext:Column runat="server" DataIndex="INVENTORY" Text="库存" />
        </ext:GridPanel>
        <ext:DateField ID="dfdStart" runat="server" FieldLabel="开始日期" />
        <ext:DateField ID="dfdEnd" runat="server" FieldLabel="结束日期" />
        <ext:GridPanel ID="gpnlStorageList" runat="server" Title="入库记录">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('sreStorageList', 'Read')" />
            </ext:Toolbar>
            <ext:Store ID="sreStorageList" runat="server" OnReadData="BindStorage"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="SOURCE_ID" Text="来源" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NO" Text="备件编码" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NAME" Text="备件名称" />
            <ext:Column runat="server" DataIndex="STORAGE_NUM" Text="入库数量" />
            <ext:Column runat="server" DataIndex="PURCHASE_PRICE" Text="单价" />
            <ext:Column runat="server" DataIndex="STORAGE_DATE" Text="入库日期" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
    </form>
    <script src="../../BOM/Bom.js"></script>
    <script>
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function oneList() { var r = selectedRecords('gpnlPurchaseList'); if (r.length != 1) { alert('请选择一张采购清单'); return null; } setField('hdnSelecedList', r[0].PURCHASE_NO); return r[0]; }
        function showList() {
            var r = oneList(); if (!r) return;
            Ext.net.directEvent('srePurchaseListDetail', 'Read');
            App.direct.GetDetails({ purchaseNo: r.PURCHASE_NO }).then(function (html) { document.getElementById('details').innerHTML = html; });
        }
        function purchaseStorage() {
            var r = oneList(); if (!r || !confirm('确定按清单 ' + r.PURCHASE_NO + ' 入库？')) return;
            var rows = [].map.call(document.querySelectorAll('#gpnlPurchaseListDetail tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); });
            if (!rows.length || rows[0].PURCHASE_NO != r.PURCHASE_NO) { alert('请先查看清单明细'); return; }
            App.direct.PurchaseStorage(JSON.stringify(rows.map(function (d) { return { PURCHASE_NO: r.PURCHASE_NO, ATTACHMENT_ID: d.ATTACHMENT_ID, PURCHASE_NUM: d.PURCHASE_NUM }; })));
        }
        function manuelStorage() {
            var rows = selectedRecords('gpnlSpareParts'), list = [];
            if (!rows.length) { alert('请选择备件'); return; }
            for (var i = 0; i < rows.length; i++) {
                var n = prompt('入库数量：' + rows[i].ATTACHMENT_NAME, '1'); if (n === null) return;
                var p = prompt('单价：' + rows[i].ATTACHMENT_NAME, '0'); if (p === null) return;
                list.push({ ATTACHMENT_ID: rows[i].ATTACHMENT_ID, STORAGENUM: n, PURCHASE_PRICE: p, STORAG_REMARK: '' });
            }
            App.direct.ManuelStorage(JSON.stringify(list)).then(function () { Ext.net.directEvent('sreSpareParts', 'Read'); Ext.net.directEvent('sreStorageList', 'Read'); });
        }
    </script>
</body>
</html>
