<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialList.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialList" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>物料主数据</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="currentSort" runat="server" />
        <ext:TreePanel ID="treePanelMaterialSort" runat="server" Title="物料分类" Region="West" Listeners-ItemClick-Handler="onNode(record.data)">
            <ext:Toolbar ID="Toolbar4" runat="server">
                <ext:TextField ID="tfdDEVName" runat="server" EmptyText="分类名称" />
                <ext:Button runat="server" Text="查找" Handler="App.direct.RefreshProduce().then(function (j) { loadTree('treePanelMaterialSort', j); })" />
            </ext:Toolbar>
        </ext:TreePanel>
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <div>表头筛选：名称 <input id="fhName" data-index="MATERIAL_NAME" class="fh" /> 规格 <input id="fhSpec" data-index="SPEC_DSCR" class="fh" />
            材质 <input id="fhTexture" data-index="TEXTURE_DSCR" class="fh" /> 仓库 <input id="fhWarehouse" data-index="Warehouse_name" class="fh" /></div>
        <ext:GridPanel ID="List0fMaterial" runat="server" Title="物料" Region="Center">
            <ext:Toolbar ID="Toolbar3" runat="server">
                <ext:TextField ID="tfp0" runat="server" FieldLabel="物料编号" />
                <ext:TextField ID="tfp1" runat="server" FieldLabel="物料ID" />
                <ext:TextField ID="tfp2" runat="server" FieldLabel="物料名称" />
                <ext:Button runat="server" Text="查询" Handler="page(0)" />
                <ext:Button runat="server" Text="快速查询" Handler="App.direct.Query_mater(val('tfp0'), val('tfp1'), val('tfp2'))" />
                <ext:Button runat="server" Text="导出Excel" Handler="exportExcel()" />
                <ext:Button runat="server" Text="规格" Handler="spec()" />
                <ext:Button runat="server" Text="选项" Handler="var r = selectedRecords('List0fMaterial'); if (r.length == 1) location.href = 'Material.aspx?MaterialID=' + encodeURIComponent(r[0].MATERIAL_ID); else alert('请选择一个物料')" />
                <ext:Button runat="server" Text="上一页" Handler="page(-1)" />
                <ext:Button runat="server" Text="下一页" Handler="page(1)" />
                <ext:ToolbarTextItem ID="pageInfo" runat="server" />

            </ext:Toolbar>
            <ext:Store ID="Store" runat="server" OnReadData="InitStore" OnSubmitData="Device_SubmitData" PageSize="20">
                <ext:Model runat="server" IDProperty="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_CODE" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="UNIT" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_CODE" Text="物料编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="MATERIAL_DSCR" Text="物料描述" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
            <ext:Column runat="server" DataIndex="MATERIAL_SORT_DSCR" Text="物料分类" />
            <ext:Column runat="server" DataIndex="MATERIAL_RESOURCE_DSCR" Text="物料来源" />
            <ext:Column runat="server" DataIndex="MATERIAL_TYPE_DSCR" Text="物料类型" />
            <ext:Column runat="server" DataIndex="INSTOCK_DSCR" Text="是否在库" />
            <ext:Column runat="server" DataIndex="Warehouse_name" Text="仓库" />
            <ext:Column runat="server" DataIndex="SYNC_STATUS" Text="WMS同步" />
            <ext:GridView ID="GridView" runat="server" StripeRows="true" />
        </ext:GridPanel>
    </form>
    <script src="Bom.js"></script>
    <script>
        var start = 0, limit = 20;
        function onNode(d) { document.getElementById('currentSort').value = d.id; page(0); }
        function page(step) {
            start = step == 0 ? 0 : Math.max(0, start + step * limit);
            var fh = {};
            document.querySelectorAll('input.fh').forEach(function (i) { if (i.value) fh[i.dataset.index] = i.value; });
            readStore('Store', start, limit, { filterheader: JSON.stringify(fh) }).then(function () { document.getElementById('pageInfo').textContent = '第 ' + (start / limit + 1) + ' 页'; });
        }
        function exportExcel() {
            var f = document.forms[0], e = document.createElement('input');
            e.type = 'hidden'; e.name = '__DirectEvent'; e.value = 'Store.Submit'; f.appendChild(e); f.submit(); f.removeChild(e);
        }
        function afterPopup() { page(0); }
        function spec() { var r = selectedRecords('List0fMaterial'); if (r.length != 1) { alert('请选择一个物料'); return; } popup('MaterialSpec.aspx?MaterialID=' + encodeURIComponent(r[0].MATERIAL_ID)); }
        function doAdd() { popup('MaterialEdit.aspx?sortid=' + encodeURIComponent(document.getElementById('currentSort').value)); }
        function doEdit() {
            var r = selectedRecords('List0fMaterial');
            if (r.length != 1) { alert('请选择一个物料'); return; }
            popup('MaterialEdit.aspx?Flag=2&MaterialID=' + encodeURIComponent(r[0].MATERIAL_ID));
        }
        function doDelete() {
            var r = selectedRecords('List0fMaterial');
            if (r.length == 0) { alert('请选择要删除的物料'); return; }
            if (confirm('确定删除选中的 ' + r.length + ' 个物料？')) App.direct.Delete(JSON.stringify(r));
        }
    </script>
</body>
</html>
