<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialSortAttriTree.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialSortAttriTree" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>按属性值选择物料</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:TreePanel ID="gpnl" runat="server" Title="属性值（点击展开；末级为物料编码）" Listeners-ItemClick-Handler="onNode(record.data, item.parentNode)">
            <ext:TreeColumn runat="server" Text="编码" DataIndex="text" />
            <ext:Column ID="MC" runat="server" Text="物料编码" DataIndex="VALUE_NAME" />
            <ext:Column ID="MS" runat="server" Text="描述" DataIndex="VALUE_DSCR" />
        </ext:TreePanel>
        <div id="picked"></div>
    </form>
    <script src="Bom.js"></script>
    <script>
        var pid = new URLSearchParams(location.search).get('PID');
        // 展开下一层属性值；末级节点：显示编码与描述，设计BOM行（PID）则以它替换该行的物料
        function onNode(d, li) {
            document.getElementById('picked').textContent = d.VALUE_NAME + '  ' + d.VALUE_DSCR;
            if (d.leaf) {
                if (pid && confirm('以 ' + d.VALUE_NAME + ' 替换设计BOM行的物料？')) App.direct.ReplaceMaterial(d.VALUE_NAME, d.VALUE_DSCR).then(function () { ReplaceMaterial(pid); });
                return;
            }
            if (li.querySelector('ul')) return;
            App.direct.NodeLoad(d.DEPTH, d.VALUE_ID, d.VALUE_NAME, d.VALUE_DSCR, d.VALUE_NAME_ORG, d.VALUE_DSCR_ORG, d.SEQ_NO, d.REMARK, d.ATTRI_ID, d.SORT_ID, '')
                .then(function (j) { var n = JSON.parse(j); if (n.length) li.appendChild(treeList('gpnl', n)); });
        }
        function ReplaceMaterial(pId) { if (window.parent !== window && window.parent.ReplaceMaterial) window.parent.ReplaceMaterial(pId); closeSelf(); }
    </script>
</body>
</html>
