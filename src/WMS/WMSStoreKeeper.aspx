<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WMSStoreKeeper.aspx.cs" Inherits="ALSAREL.Site.WMS.WmsstoreKeeper" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>库管员</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="StoreKeeperId" runat="server" />
        <ext:Hidden ID="StoreKeeperIds" runat="server" />
        <ext:Hidden ID="WarehouseCode" runat="server" />
        <ext:GridPanel ID="WarehousenameList" runat="server" Title="仓库（单击选择）">
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
                <ext:Model ID="WarehouseList" runat="server" IDProperty="Warehouse_id" />
                <ext:ModelField runat="server" Name="Warehouse_id" />
                <ext:ModelField runat="server" Name="Warehouse_code" />
                <ext:ModelField runat="server" Name="Warehouse_name" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="Warehouse_code" Text="仓库代码" />
            <ext:Column runat="server" DataIndex="Warehouse_name" Text="仓库名称" />
        </ext:GridPanel>
        <ext:Panel ID="pnl" runat="server" Title="库管员">
            <ext:GridPanel ID="gpnl" runat="server">
                <ext:Toolbar runat="server">
                    <ext:Button ID="btnAdd" runat="server" Text="新增" Handler="doAdd()" />
                    <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="doEdit()" />
                    <ext:Button ID="btnDel" runat="server" Text="删除" Handler="doDelete()" />
                </ext:Toolbar>
                <ext:Store ID="Store1" runat="server" OnReadData="InitStoreKeeper_1">
                    <ext:Model runat="server" IDProperty="kgy_id" />
                    <ext:ModelField runat="server" Name="kgy_id" />
                    <ext:ModelField runat="server" Name="user_id" />
                    <ext:ModelField runat="server" Name="user_name" />
                    <ext:ModelField runat="server" Name="note" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="user_name" Text="库管员" />
                <ext:Column runat="server" DataIndex="note" Text="备注" />
            </ext:GridPanel>
        </ext:Panel>
    </form>
    <script>
        var warehouse = null;
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#WarehousenameList tr[data-record]');
            if (!tr) return;
            warehouse = JSON.parse(tr.dataset.record);
            document.querySelectorAll('#WarehousenameList tr.x-selected').forEach(function (t) { if (t != tr) { t.classList.remove('x-selected'); t.style.background = ''; } });
            setVal('StoreKeeperIds', warehouse.Warehouse_id); setVal('WarehouseCode', warehouse.Warehouse_code);
            App.direct.InitStoreKeeper(String(warehouse.Warehouse_id));
        });
        function edit(q) {
            if (!warehouse) { alert('请先选择仓库'); return; }
            location.href = 'storeKeeperEdit.aspx?Warehouseid=' + warehouse.Warehouse_id + '&WarehouseCode=' + encodeURIComponent(warehouse.Warehouse_code || '')
                + '&Warehousename=' + encodeURIComponent(warehouse.Warehouse_name || '') + (q || '');
        }
        function doAdd() { edit(''); }
        function doEdit() { var r = one('gpnl'); if (r) edit('&kgy_id=' + r.kgy_id + '&user_id=' + encodeURIComponent(r.user_id || '') + '&user_name=' + encodeURIComponent(r.user_name || '') + '&note=' + encodeURIComponent(r.note || '')); }
        function doDelete() {
            var r = one('gpnl'); if (r && confirm('确定删除？')) App.direct.Delete(r.kgy_id).then(function () { Ext.net.directEvent('Store1', 'Read'); });
        }
    </script>
</body>
</html>
