<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderMaterialPriceDQG.aspx.cs" Inherits="ALSAREL.Site.FMS.OrderMaterialPriceDQG" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>定签报</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidOrderPID" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:TreePanel ID="tpnl" runat="server" Title="物料结构" Listeners-ItemDblClick-Handler="quote(record.data, 'Edit')">
            <ext:TreeView ID="TreeView" runat="server" />
        </ext:TreePanel>
        <span>双击物料或报价行填写数量、单价</span>
        <ext:Button ID="btnDelete" runat="server" Text="删除" Handler="var s=[].map.call(document.querySelectorAll('#gpnl tr[data-record].x-selected'),function(t){return {P_ID:JSON.parse(t.dataset.record).P_ID};}); if (s.length) App.direct.Delete(JSON.stringify(s));" />
        <ext:Button ID="NewbtnReplaceMaterial" runat="server" Text="替换物料" Handler="replaceMaterial()" />
        <ext:Button ID="btnExport" runat="server" Text="导出Excel" Handler="exportGrid();return;" OnDirectClick="Export" />
        <ext:GridPanel ID="gpnl" runat="server" Title="报价">
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
                <ext:Model runat="server" IDProperty="P_ID">
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                    <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                    <ext:ModelField runat="server" Name="UNIT" />
                    <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                    <ext:ModelField runat="server" Name="PRICE_NUM" />
                    <ext:ModelField runat="server" Name="DISTRIBUTE_NUM" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="PRICE_NUM" Text="单价" />
            <ext:Column runat="server" DataIndex="DISTRIBUTE_NUM" Text="金额" />
            <ext:GridView ID="GridView" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="winReplace" runat="server" Title="替换物料" />
    </form>
    <script>
        function quote(d, method) {
            var num = prompt('数量', d.MATERIAL_NUM == null ? '' : d.MATERIAL_NUM);
            if (num == null) return;
            var price = prompt('单价', d.PRICE_NUM == null ? '' : d.PRICE_NUM);
            if (price == null) return;
            var data = Object.assign({}, d, { MATERIAL_NUM: num, PRICE_NUM: price });
            App.direct[method](d.id || d.P_ID, 'PRICE_NUM', d.PRICE_NUM, price, data);
        }
        function replaceMaterial() {
            var s = document.querySelector('#gpnl tr[data-record].x-selected');
            if (!s) return;
            var w = document.getElementById('winReplace');
            w.style.display = '';
            w.innerHTML = '<iframe style="width:100%;height:500px;border:0" src="../BOM/_2MaterialAttri.aspx?IsGuSuan=' + encodeURIComponent(JSON.parse(s.dataset.record).MATERIAL_NAME) + '&PID=' + encodeURIComponent(JSON.parse(s.dataset.record).P_ID)
                + '&OrderPID=' + encodeURIComponent(document.getElementById('hidOrderPID').value) + '"></iframe>';
        }
        function ReplaceMaterial(pid) { document.getElementById('winReplace').style.display = 'none'; Ext.net.directEvent('Store', 'Read'); }
        function exportGrid() {
            document.getElementById('hidJson').value = JSON.stringify([].map.call(document.querySelectorAll('#gpnl tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); }));
            Ext.net.directEvent('btnExport', 'Click');
        }
        document.addEventListener('click', function (e) { var t = e.target.closest('tr[data-record]'); if (t) t.classList.toggle('x-selected'); });
        document.addEventListener('dblclick', function (e) { var t = e.target.closest('#gpnl tr[data-record]'); if (t) quote(JSON.parse(t.dataset.record), 'EditDQG'); });
    </script>
</body>
</html>
