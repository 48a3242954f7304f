<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WisBomVersion.aspx.cs" Inherits="ALSAREL.Site.WIS.WisBomVersion" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>BOM 版本</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="CurrentMaterialID" runat="server" />
        <ext:Hidden ID="BomMaterialId" runat="server" />
        <ext:Hidden ID="BomMaterialIds" runat="server" />
        <ext:Hidden ID="BomversionId" runat="server" />
        <ext:Hidden ID="oldmaterialId" runat="server" />
        <ext:Hidden ID="oldbomverId" runat="server" />
        <ext:GridPanel ID="pnlSection" runat="server" Title="自制物料">
            <ext:Store ID="Store2" runat="server">
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_TYPE_DSCR" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="MATERIAL_TYPE_DSCR" Text="物料类型" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:Panel ID="pnl" runat="server">
            <ext:GridPanel ID="gpnl" runat="server" Title="版本">
                <ext:Button ID="btnAddBomversion" runat="server" Text="新增版本" Handler="addVersion()" />
                <ext:Button ID="btnEditBomversion" runat="server" Text="编辑版本" Handler="editVersion()" />
                <ext:Button ID="btnDeleteBomversion" runat="server" Text="删除版本" Handler="deleteVersion()" />
                <ext:Store ID="Store" runat="server" OnReadData="BOMStore">
                    <ext:ModelField runat="server" Name="bomver_id" />
                    <ext:ModelField runat="server" Name="material_id" />
                    <ext:ModelField runat="server" Name="version" />
                    <ext:ModelField runat="server" Name="isdefault_dscr" />
                    <ext:ModelField runat="server" Name="create_username" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="version" Text="版本" />
                <ext:Column runat="server" DataIndex="isdefault_dscr" Text="默认" />
                <ext:Column runat="server" DataIndex="create_username" Text="创建人" />
                <ext:GridView ID="GridView" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpnlBill" runat="server" Title="物料组成">
                <ext:Button ID="btnAddBomBill" runat="server" Text="新增组成" Handler="addBill()" />
                <ext:Button ID="btnEditBomBill" runat="server" Text="编辑组成" Handler="editBill()" />
                <ext:Button ID="btnDeleteBomBill" runat="server" Text="删除组成" Handler="deleteBill()" />
                <ext:Button ID="btncopybom" runat="server" Text="复制BOM" Handler="copyBom()" />
                <ext:Button ID="btnPasteBom" runat="server" Text="粘贴到当前版本" Handler="pasteBom()" />
                <ext:Button ID="btnImportBom" runat="server" Text="导入" Handler="if (version()) popup('BomImport.aspx?BomverId=' + version())" />
                <ext:Store ID="StoreBill" runat="server">
                    <ext:ModelField runat="server" Name="bombill_id" />
                    <ext:ModelField runat="server" Name="parent_id" />
                    <ext:ModelField runat="server" Name="material_id" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                    <ext:ModelField runat="server" Name="UNIT" />
                    <ext:ModelField runat="server" Name="single_num" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="material_id" Text="物料编号" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
                <ext:Column runat="server" DataIndex="single_num" Text="组成数量" />
                <ext:GridView ID="GridViewBill" runat="server" />
            </ext:GridPanel>
            <ext:TreePanel ID="treeBom" runat="server" Title="多级 BOM（默认版本）">
                <ext:TreeStore ID="treeStore" runat="server" OnReadData="NodeLoad" />
            </ext:TreePanel>
            <ul id="bomTree"></ul>
        </ext:Panel>
    </form>
    <script src="wis.js"></script>
    <script>
        function val(id) { return document.getElementById(id).value; }
        function set(id, v) { document.getElementById(id).value = v; }
        function material() { var m = val('BomMaterialIds'); if (!m) alert('请选择物料'); return m; }
        function version() { var v = val('BomversionId'); if (!v) alert('请选择版本'); return v; }
        function rowSelected(grid, r) {
            if (grid == 'pnlSection') {
                ['CurrentMaterialID', 'BomMaterialId', 'BomMaterialIds'].forEach(function (id) { set(id, r.MATERIAL_ID); });
                set('BomversionId', '');
                App.direct.GetBomMaterialInfo(r.MATERIAL_ID).then(function () { reload('Store'); loadNodes(document.getElementById('bomTree'), '0#' + r.MATERIAL_ID + '#root'); });
            } else if (grid == 'gpnl') { set('BomversionId', r.bomver_id); App.direct.InitBomversion(); }
        }
        function refresh() { reload('Store'); if (val('BomversionId')) App.direct.InitBomversion(); }
        function addVersion() { if (material()) popup('WisAddBomversion.aspx?BomMaterialId=' + encodeURIComponent(material())); }
        function editVersion() { if (version()) popup('WisEditBomversion.aspx?bomverid=' + version()); }
        function deleteVersion() { if (version() && confirm('确定删除该版本？')) App.direct.DeleteBomversion(+version()); }
        function addBill() { if (material() && version()) popup('WisAddBombill.aspx?BomverId=' + version() + '&MaterialId=' + encodeURIComponent(material())); }
        function editBill() { var r = selectedRecord('gpnlBill'); if (r) popup('WisEditBombill.aspx?bombillid=' + r.bombill_id + '&parentid=' + encodeURIComponent(r.parent_id)); }
        function deleteBill() { var r = selectedRecords('gpnlBill'); if (r.length && confirm('确定删除所选组成？')) App.direct.DeleteBomBill(JSON.stringify(r)); }
        function copyBom() { if (material() && version()) { set('oldmaterialId', material()); set('oldbomverId', version()); alert('已复制，请选择目标物料的版本后粘贴'); } }
        function pasteBom() {
            if (!val('oldbomverId') || !material() || !version()) return;
            App.direct.CheckBom(material(), version()).then(function (r) {
                if (r == 'ok' || confirm('当前版本已有组成，继续复制？'))
                    App.direct.CopytBomversion(val('oldmaterialId'), val('oldbomverId'), material(), version()).then(function (n) { if (n == -1) alert('复制失败：源 BOM 中含有目标物料'); });
            });
        }
        // 多级 BOM：点击有下级的节点展开
        function loadNodes(ul, node) {
            var d = new URLSearchParams({ __EVENTTARGET: '', __DirectEvent: 'treeStore.Read', node: node });
            fetch(location.href, { method: 'POST', body: d, credentials: 'same-origin' }).then(function (r) { return r.json(); }).then(function (a) {
                ul.innerHTML = '';
                (a.data || []).forEach(function (n) {
                    var li = document.createElement('li'); li.textContent = n.text + (n.leaf ? '' : ' +'); ul.appendChild(li);
                    if (!n.leaf) li.onclick = function (e) { e.stopPropagation(); if (!li.querySelector('ul')) loadNodes(li.appendChild(document.createElement('ul')), n.id); };
                });
            });
        }
    </script>
</body>
</html>
