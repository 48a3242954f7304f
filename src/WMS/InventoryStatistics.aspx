<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InventoryStatistics.aspx.cs" Inherits="ALSAREL.Site.WMS.InventoryStatistics" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>库存统计</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnClassification" runat="server" />
        <ext:TreePanel ID="tpnlClassification" runat="server" Title="物料分类（单击筛选）" Listeners-ItemClick-Handler="onSort(record.data)" />
        <ext:GridPanel ID="gpnlInventory" runat="server" Title="物料库存（单击选择）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="库存分析" Handler="analyse()" />
            </ext:Toolbar>
            <ext:Store ID="sreInventory" runat="server" OnReadData="LoadInventory">
                <ext:Model ID="mdlInventory" runat="server" IDProperty="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_LENGTH" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="PARENT_MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_SORT" />
                <ext:ModelField runat="server" Name="MATERIAL_SORT_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_RESOURCE" />
                <ext:ModelField runat="server" Name="MATERIAL_RESOURCE_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_TYPE" />
                <ext:ModelField runat="server" Name="MATERIAL_TYPE_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_STATUS" />
                <ext:ModelField runat="server" Name="MATERIAL_STATUS_DSCR" />
                <ext:ModelField runat="server" Name="UNIT" />
                <ext:ModelField runat="server" Name="UNIT_NAME" />
                <ext:ModelField runat="server" Name="DISTRIBUTE_NUM" />
                <ext:ModelField runat="server" Name="PURCHASE_NUM" />
                <ext:ModelField runat="server" Name="INVENTORY_NUM" />
                <ext:ModelField runat="server" Name="PRICE_NUM" />
                <ext:ModelField runat="server" Name="AREA_CODE" />
                <ext:ModelField runat="server" Name="SHELF_CODE" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="MATERIAL_SORT_DSCR" Text="分类" />
            <ext:Column runat="server" DataIndex="MATERIAL_TYPE_DSCR" Text="类别" />
            <ext:Column runat="server" DataIndex="UNIT_NAME" Text="单位" />
            <ext:Column runat="server" DataIndex="DISTRIBUTE_NUM" Text="已分配" />
            <ext:Column runat="server" DataIndex="PURCHASE_NUM" Text="可用" />
            <ext:Column runat="server" DataIndex="INVENTORY_NUM" Text="库存总数" />
            <ext:Column runat="server" DataIndex="PRICE_NUM" Text="库存总价" />
            <ext:Column runat="server" DataIndex="AREA_CODE" Text="库房" />
            <ext:Column runat="server" DataIndex="SHELF_CODE" Text="储位" />
        </ext:GridPanel>
    </form>
    <script>
        function onSort(d) { setVal('hdnClassification', d.id == '100000' ? '' : d.id); Ext.net.directEvent('sreInventory', 'Read'); }
        function analyse() { var r = one('gpnlInventory'); if (r) window.open('InventoryAnalysis.aspx?ID=' + encodeURIComponent(r.MATERIAL_ID)); }
    </script>
</body>
</html>
