<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CorrectionDetailMx.aspx.cs" Inherits="ALSAREL.Site.WMS.CorrectionDetailMx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>盘点表</title><script src="wms.js"></script><script src="../BOM/Bom.js"></script></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnPID" runat="server" />
        <ext:Hidden ID="hdnClassification" runat="server" />
        <ext:Viewport ID="vwpLayout" runat="server">
            <ext:TreePanel ID="tpnlClassification" runat="server" Title="物料分类（单击筛选）" />
            <ext:Panel ID="Panel1" runat="server">
                <ext:Panel ID="GridPanel1" runat="server">
                    <ext:ComboBox ID="CombWarehouse" runat="server" FieldLabel="仓库" DisplayField="Warehouse_name" ValueField="Warehouse_id">
                        <ext:Store ID="Warehouse" runat="server">
                            <ext:ModelField runat="server" Name="Warehouse_id" />
                            <ext:ModelField runat="server" Name="Warehouse_name" />
                        </ext:Store>
                    </ext:ComboBox>
                    <ext:TextField ID="MaterialSort" runat="server" FieldLabel="物料分类编号" />
                    <button type="button" onclick="query()">查询</button>
                    <ext:Button ID="btnExport" runat="server" Text="导出 Excel" OnDirectClick="exl" />
                </ext:Panel>
                <ext:GridPanel ID="gpnlCorrectionDetail" runat="server" Title="库存盘点表">
                    <ext:Store runat="server">
                        <ext:ModelField runat="server" Name="SORT_NAME" />
                        <ext:ModelField runat="server" Name="MATERIAL_ID" />
                        <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                        <ext:ModelField runat="server" Name="drawno" />
                        <ext:ModelField runat="server" Name="SPEC_DSCR" />
                        <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                        <ext:ModelField runat="server" Name="Notemark" />
                        <ext:ModelField runat="server" Name="Warehouse_name" />
                        <ext:ModelField runat="server" Name="INVENTORY_NUM" />
                        <ext:ModelField runat="server" Name="C_INVENTORY_NUM" />
                        <ext:ModelField runat="server" Name="REMARK" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="SORT_NAME" Text="物料类别" />
                    <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
                    <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名" />
                    <ext:Column runat="server" DataIndex="drawno" Text="图号" />
                    <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                    <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
                    <ext:Column runat="server" DataIndex="Notemark" Text="物料备注" />
                    <ext:Column runat="server" DataIndex="Warehouse_name" Text="库房" />
                    <ext:Column runat="server" DataIndex="INVENTORY_NUM" Text="原值" />
                    <ext:Column runat="server" DataIndex="C_INVENTORY_NUM" Text="调整值" />
                    <ext:Column runat="server" DataIndex="REMARK" Text="盘点备注" />
                </ext:GridPanel>
            </ext:Panel>
        </ext:Viewport>
    </form>
    <script>
        fetch('../BOM/MaterialSort.aspx', { method: 'POST', credentials: 'same-origin', body: new URLSearchParams({ __EVENTTARGET: '', __DirectMethod: 'RefreshMenu', __DirectArgs: '[]' }) })
            .then(function (r) { return r.json(); }).then(function (j) { loadTree('tpnlClassification', j.result); });
        function onNode(d) { setVal('hdnClassification', d.id == '100000' ? '' : d.id); query(); }
        function query() { if (val('CombWarehouse')) App.direct.GetMMlist(); else alert('请选择仓库'); }
    </script>
</body>
</html>
