<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialSpilt.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialSpilt" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>拆分规划</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="Num" runat="server" Text="2" />
        <ext:Viewport ID="f" runat="server">
            <ext:FormPanel ID="fpnl" runat="server" Title="物料">
                <ext:TextField ID="wucMaterial" runat="server" FieldLabel="物料ID" />
                <ext:Button ID="btnQuery" runat="server" Text="查询同规格的料" Handler="App.direct.btnQuery_Click()" />
            </ext:FormPanel>
            <ext:GridPanel ID="gpnl" runat="server" Title="同规格物料的库存（点击行选中）">
                <ext:Toolbar runat="server">
                    <ext:Button ID="btnSpilt" runat="server" Text="拆分" Handler="spilt()" />
                    <ext:Button ID="btnMerge" runat="server" Text="合并" Handler="merge()" />
                    <ext:Button runat="server" Text="修改长度" Handler="edit('MATERIAL_LENGTH')" />
                    <ext:Button runat="server" Text="修改库存" Handler="edit('INVENTORY_NUM')" />
                </ext:Toolbar>
                <ext:Store ID="Store" runat="server" OnReadData="InitStore" AutoLoad="false">
                    <ext:Model runat="server" IDProperty="MATERIAL_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                <ext:Column runat="server" DataIndex="MATERIAL_LENGTH" Text="长度" />
                <ext:Column runat="server" DataIndex="INVENTORY_NUM" Text="库存" />
                <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
                <ext:GridView ID="GridView" runat="server" />
            </ext:GridPanel>
        </ext:Viewport>
        <ext:Window ID="SpiltWin" runat="server" Title="拆分" Hidden="true">
            <ext:FormPanel ID="SpiltForm" runat="server">
                <ext:NumberField ID="SpiltStock" runat="server" FieldLabel="拆分的库存数" />
                <ext:NumberField ID="SpiltNum1" runat="server" FieldLabel="拆分数量1" />
                <ext:NumberField ID="SpiltNum2" runat="server" FieldLabel="拆分数量2" />
            </ext:FormPanel>
            <ext:Button ID="btnAdd" runat="server" Text="增加一段" Handler="App.direct.btnAdd_Click()" />
            <ext:Button ID="btnDelete" runat="server" Text="减少一段" Handler="App.direct.btnDelete_Click()" />
            <ext:Button ID="btnSpiltSave" runat="server" Text="保存" Handler="save()" />
        </ext:Window>
    </form>
    <script src="Bom.js"></script>
    <script>
        var CompanyX = { Edit: function () { return App.direct.Edit.apply(null, arguments); } };
        var source = null;
        function spilt() {
            var r = selectedRecords('gpnl'); if (r.length != 1) { alert('请选择一根料'); return; }
            source = r[0]; document.getElementById('SpiltWin').style.display = '';
        }
        function merge() {
            var r = selectedRecords('gpnl'); if (r.length < 2) { alert('请选择要合并的料'); return; }
            App.direct.btnMerge_Click(JSON.stringify(r));
        }
        // 拆分窗口的各数量（SpiltStock 为源料减少的库存，其余每项一段新料的长度）
        function save() {
            var o = {};
            document.querySelectorAll('#SpiltForm input').forEach(function (e) { if (e.value !== '') o[e.name] = e.value; });
            App.direct.btnSpiltSave_Click(source.MATERIAL_ID, JSON.stringify(o));
        }
        // 修改选中行的长度或库存
        function edit(field) {
            var r = selectedRecords('gpnl'); if (r.length != 1) { alert('请选择一行'); return; }
            var v = prompt('新的值', r[0][field] == null ? '' : r[0][field]); if (v === null) return;
            var old = r[0][field]; r[0][field] = field == 'INVENTORY_NUM' ? parseFloat(v) : v;
            CompanyX.Edit(r[0].MATERIAL_ID, field, String(old), v, JSON.stringify(r[0])).then(function () { App.direct.btnQuery_Click(); });
        }
    </script>
</body>
</html>
