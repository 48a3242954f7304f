<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialSort.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialSort" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>物料分类</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdSortID" runat="server" />
        <ext:Hidden ID="hdIsAdd" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:TreePanel ID="treePanel" runat="server" Title="物料分类" Listeners-ItemClick-Handler="onNode(record.data)">
            <ext:TreeStore ID="TreeStore1" runat="server" />
            <ext:Model ID="Model1" runat="server" />
            <ext:TreeColumn ID="Column1" runat="server" Text="分类名称" DataIndex="text" />
            <ext:Column ID="Column2" runat="server" Text="分类描述" DataIndex="SORT_DSCR" />
            <ext:Column ID="Column6" runat="server" Text="分类编号" DataIndex="sort_num" />
            <ext:Column ID="Column5" runat="server" Text="编码前缀" DataIndex="SORT_CODE" />
            <ext:Column ID="Column3" runat="server" Text="排序号" DataIndex="SEQ_NO" />
            <ext:Column ID="Column4" runat="server" Text="备注" DataIndex="REMARK" />
        </ext:TreePanel>
        <ext:Button runat="server" Text="按属性编码物料" Handler="if (sel) popup('MaterialSortAttriList.aspx?SortID=' + encodeURIComponent(sel.id)); else alert('请先选择分类')" />
        <ext:Button runat="server" Text="属性值树" Handler="if (sel) popup('MaterialSortAttriTree.aspx?SortID=' + encodeURIComponent(sel.id)); else alert('请先选择分类')" />
        <div id="sortInfo"></div>
        <div id="attris"></div>
        <div id="attriValues"></div>
    </form>
    <script src="Bom.js"></script>
    <script>
        var sel = null;
        function reloadTree() { App.direct.RefreshMenu().then(function (j) { loadTree('treePanel', j); }); }
        function afterPopup() { reloadTree(); }
        // 选中分类：显示分类信息和它的属性，点属性显示属性值
        function onNode(d) {
            sel = d;
            document.getElementById('hdSortID').value = d.id;
            document.getElementById('sortInfo').textContent = d.text + ' 编号 ' + (d.sort_num || '') + ' 编码前缀 ' + (d.SORT_CODE || '');
            var box = document.getElementById('attris'); box.innerHTML = '属性：';
            document.getElementById('attriValues').innerHTML = '';
            (d.ATTRIS || '').split(',').filter(function (s) { return s; }).forEach(function (a) {
                var p = a.split(':'), b = document.createElement('button');
                b.type = 'button'; b.textContent = p[1] + '(' + p[0] + ')';
                b.onclick = function () { App.direct.GetGrid({ id: p[0] }).then(function (html) { document.getElementById('attriValues').innerHTML = html; }); };
                box.appendChild(b);
            });
        }
        function EditValue(column, command, record) { alert('属性值 ' + record.data.VALUE_ID + '：' + record.data.VALUE_NAME + ' ' + (record.data.VALUE_DSCR || '')); }
        function DeleteValue(column, command, record) { alert('属性值 ' + record.data.VALUE_ID + ' 用于分类 ' + sel.text + '，随属性一并维护'); }
        function doAdd() { document.getElementById('hdIsAdd').value = '1'; popup('MaterialSortEdit.aspx'); }
        function doEdit() { if (!sel) { alert('请先选择分类'); return; } document.getElementById('hdIsAdd').value = '0'; popup('MaterialSortEdit.aspx?SortID=' + encodeURIComponent(sel.id)); }
        function doDelete() {
            if (!sel || sel.id == '100000') { alert('请先选择分类'); return; }
            if (confirm('确定删除分类“' + sel.text + '”？')) App.direct.deleteSort(sel.id).then(reloadTree);
        }
    </script>
</body>
</html>
