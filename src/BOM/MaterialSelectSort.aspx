<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialSelectSort.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialSelectSort" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>选择物料分类</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdSortID" runat="server" />
        <ext:Hidden ID="hdIsAdd" runat="server" />
        <ext:Hidden ID="hdntype" runat="server" />
        <ext:TreePanel ID="treePanel" runat="server" Title="物料分类" Listeners-ItemClick-Handler="onNode(record.data)">
            <ext:Toolbar ID="Toolbar4" runat="server">
                <ext:TextField ID="tfdDEVName" runat="server" EmptyText="分类名称" />
                <ext:Button runat="server" Text="查找" Handler="App.direct.RefreshProduce().then(function (j) { loadTree('treePanel', j); })" />
                <ext:TextField ID="TextField1" runat="server" FieldLabel="已选分类" ReadOnly="true" />
            </ext:Toolbar>
            <ext:TreeStore ID="TreeStore1" runat="server" />
            <ext:Model ID="Model1" runat="server" />
            <ext:TreeColumn ID="Column1" runat="server" Text="分类名称" DataIndex="text" />
            <ext:Column ID="Column2" runat="server" Text="分类描述" DataIndex="SORT_DSCR" />
            <ext:Column ID="Column6" runat="server" Text="分类编号" DataIndex="sort_num" />
            <ext:Column ID="Column5" runat="server" Text="编码前缀" DataIndex="SORT_CODE" />
            <ext:Column ID="Column3" runat="server" Text="排序号" DataIndex="SEQ_NO" />
            <ext:Column ID="Column4" runat="server" Text="备注" DataIndex="REMARK" />
        </ext:TreePanel>
        <ext:Button runat="server" Text="确定" Handler="choose()" />
    </form>
    <script src="Bom.js"></script>
    <script>
        var sel = null;
        function onNode(d) { sel = d; document.getElementById('hdSortID').value = d.id; document.getElementById('TextField1_input').value = d.text; }
        // 选定的分类交给打开本页的页面（其 onSortSelected(id, 名称)）
        function choose() {
            if (!sel) { alert('请选择分类'); return; }
            if (window.parent.onSortSelected) window.parent.onSortSelected(sel.id, sel.text);
            closeSelf();
        }
    </script>
</body>
</html>
