<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialSortAttriList.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialSortAttriList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>按属性编码物料</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdMaterialJson" runat="server" />
        <ext:Viewport ID="Container" runat="server">
            <ext:FormPanel ID="fpnl" runat="server" Title="物料属性">
                <ext:Button ID="btnQuery" runat="server" Text="查询" Handler="fillJson()" OnDirectClick="btnQuery_Click" />
                <ext:Button ID="btnAdd" runat="server" Text="添加物料" Hidden="true" Handler="add()" />
                <ext:Button ID="btnSelect" runat="server" Text="调用非标物料" OnDirectClick="btnSelect_Click" />
            </ext:FormPanel>
        </ext:Viewport>
    </form>
    <script src="Bom.js"></script>
    <script>
        // 各属性下拉框（名称为属性ID，值为“编码叒描述”）及备注组成 JSON
        function fillJson() {
            var o = {};
            document.querySelectorAll('#fpnl select, #fpnl textarea').forEach(function (e) { if (!/_text$/.test(e.name)) o[e.name] = e.value; });
            document.getElementById('hdnJson').value = JSON.stringify(o);
            // 编码框是禁用的（Disabled），不随表单提交
            var code = document.getElementById('tfdMaterialID_input'); if (code) code.disabled = true;
            keep();
        }
        // 查询的应答重绘表单时，属性下拉框（只在首次打开时生成）放回新表单，可再次选择查询
        function keep() {
            var kept = [].filter.call(document.getElementById('fpnl').children, function (c) { return c.querySelector('select, textarea'); });
            new MutationObserver(function (m, o) {
                var f = document.getElementById('fpnl');
                if (f && !f.contains(kept[0])) { kept.forEach(function (c) { f.appendChild(c); }); o.disconnect(); }
            }).observe(document.body, { childList: true, subtree: true });
        }
        function add() {
            var rows = [].map.call(document.querySelectorAll('#gp tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); });
            App.direct.AddMaterial(JSON.stringify(rows), val('tfdMaterialID'));
        }
        // 设计BOM行的物料已替换：交给打开本页的页面刷新
        function ReplaceMaterial(pId) { if (window.parent !== window && window.parent.ReplaceMaterial) window.parent.ReplaceMaterial(pId); closeSelf(); }
    </script>
</body>
</html>
