<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UploadBomDoc.aspx.cs" Inherits="ALSAREL.Site.WIS.UploadBomDoc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>产品图档</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="Materialid" runat="server" />
        <ext:Panel ID="pnl" runat="server">
            <ext:GridPanel ID="gpnl" runat="server" Title="自制成品、半成品">
                <ext:Store ID="Store2" runat="server" OnReadData="InitStore">
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                    <ext:ModelField runat="server" Name="MATERIAL_TYPE_DSCR" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                <ext:Column runat="server" DataIndex="MATERIAL_TYPE_DSCR" Text="类型" />
                <ext:GridView ID="GridView" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpnl2" runat="server" Title="文档">
                <ext:Label ID="tab" runat="server" Text="选择产品后上传、编辑或删除文档" />
                <ext:Button ID="uploaddoc" runat="server" Text="上传" Handler="var m = product(); if (m) popup('UploadBomDocEdit.aspx?ID=' + encodeURIComponent(m))" />
                <ext:Button ID="editdoc" runat="server" Text="编辑" Handler="var r = selectedRecord('gpnl2'); if (r) popup('UploadBomDocEdit1.aspx?ID=' + encodeURIComponent(product()) + '&pfid=' + r.pf_id)" />
                <ext:Button ID="deletedoc" runat="server" Text="删除" Handler="var r = selectedRecord('gpnl2'); if (r &amp;&amp; confirm('确定删除该文档及其文件？')) Ext.net.directEvent('deletedoc', 'Click', { pfid: String(r.pf_id) });return;" OnDirectClick="DeleteArchives" />
                <ext:Store ID="StoreDoc" runat="server" OnReadData="InitDocList">
                    <ext:ModelField runat="server" Name="pf_id" />
                    <ext:ModelField runat="server" Name="version" />
                    <ext:ModelField runat="server" Name="typeid" />
                    <ext:ModelField runat="server" Name="isdefault" />
                    <ext:ModelField runat="server" Name="create_username" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="typeid" Text="类型（1 图档 2 操作说明 3 检验说明）" />
                <ext:Column runat="server" DataIndex="version" Text="版本" />
                <ext:Column runat="server" DataIndex="isdefault" Text="默认" />
                <ext:Column runat="server" DataIndex="create_username" Text="上传人" />
                <ext:ImageCommandColumn ID="colDelete" runat="server" Text="删除" />
            </ext:GridPanel>
        </ext:Panel>
    </form>
    <script src="wis.js"></script>
    <script>
        function product() { var m = document.getElementById('Materialid').value; if (!m) alert('请选择产品'); return m; }
        function rowSelected(grid, r) { if (grid == 'gpnl') { document.getElementById('Materialid').value = r.MATERIAL_ID; reload('StoreDoc'); } }
        function refresh() { reload('StoreDoc'); }
    </script>
</body>
</html>
