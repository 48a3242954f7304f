<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProductionRK.aspx.cs" Inherits="ALSAREL.Site.WMS.ProductionRK" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>生产入库</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="kgid" runat="server" />
        <ext:Hidden ID="rkid" runat="server" />
        <ext:Hidden ID="rkcode" runat="server" />
        <ext:Hidden ID="hdpplan_code" runat="server" />
        <ext:Hidden ID="hdprocess_code" runat="server" />
        <ext:Hidden ID="pgcode" runat="server" />
        <ext:GridPanel ID="gpnl" runat="server" Title="可入库工单（单击选择）">
            <ext:Toolbar runat="server">
                <label>工单号 <input id="txtpg" onchange="App.direct.LoadData(this.value).then(findPg)" /></label>
                <ext:TextField ID="txtkg" runat="server" FieldLabel="库管员" ReadOnly="true" />
                <ext:TextField ID="txtrktime" runat="server" FieldLabel="入库时间" />
                <ext:TextField ID="txtrkuser" runat="server" FieldLabel="入库人" ReadOnly="true" />
                <ext:Button ID="btnsave" runat="server" Text="入库" Handler="doSave()" />
                <ext:Button ID="btnprint" runat="server" Text="打印" Handler="window.open('productionprint.aspx')" />
            </ext:Toolbar>
            <ext:Store ID="Store1" runat="server" OnReadData="initpg">
                <ext:Model runat="server" IDProperty="pg_id" />
                <ext:ModelField runat="server" Name="pg_id" />
                <ext:ModelField runat="server" Name="pg_code" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="pg_material_id" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="can_store_num" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pg_code" Text="工单号" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序" />
            <ext:Column runat="server" DataIndex="pg_material_id" Text="物料ID" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="pg_num" Text="工单数量" />
            <ext:Column runat="server" DataIndex="can_store_num" Text="可入库数" />
            <ext:GridView ID="GridView" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnl1" runat="server" Title="生产入库单（单击选择）">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfStart" runat="server" FieldLabel="入库日期从" />
                <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
                <ext:Button runat="server" Text="查询" Handler="App.direct.refresh()" />
                <ext:Button runat="server" Text="取消入库" Handler="doCancel()" />
            </ext:Toolbar>
            <ext:Store ID="Store2" runat="server" OnReadData="initstore">
                <ext:Model runat="server" IDProperty="rk_id" />
                <ext:ModelField runat="server" Name="rk_id" />
                <ext:ModelField runat="server" Name="rkcode" />
                <ext:ModelField runat="server" Name="createtime" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="STORAGE_NUM" />
                <ext:ModelField runat="server" Name="SYNC_STATUS" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="rkcode" Text="入库单号" />
            <ext:Column runat="server" DataIndex="createtime" Text="入库时间" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="STORAGE_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="SYNC_STATUS" Text="下发WMS（2 成功 -1 失败 9 无需）" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
    </form>
    <script>
        // 扫入的工单是最后工序时选中其行
        function findPg() {
            var code = val('pgcode');
            document.querySelectorAll('#gpnl tr[data-record]').forEach(function (t) {
                var hit = code && JSON.parse(t.dataset.record).pg_code == code;
                t.classList.toggle('x-selected', hit); t.style.background = hit ? '#dfe8f6' : '';
            });
        }
        function doSave() {
            var r = one('gpnl'); if (!r) return;
            App.direct.save(JSON.stringify({ pg_id: String(r.pg_id), pg_material_id: r.pg_material_id, pg_material_name: r.pg_material_name, can_store_num: String(r.can_store_num) }))
                .then(function () { Ext.net.directEvent('Store1', 'Read'); });
        }
        function doCancel() {
            var r = one('gpnl1');
            if (r && confirm('取消该入库单并撤回 WMS 中的入库单？'))
                App.direct.setComplete(r.rkcode).then(function (n) { alert(n > 0 ? '已取消' : 'WMS 取消失败'); App.direct.refresh(); Ext.net.directEvent('Store1', 'Read'); });
        }
    </script>
</body>
</html>
