<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectMaterial.aspx.cs" Inherits="ALSAREL.Site.BOM.SelectMaterial" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>选择物料</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:GridPanel ID="gpnlProduct" runat="server" Title="选择物料（点击一行）">
            <ext:Store runat="server" OnReadData="BindProduct">
                <ext:Model runat="server" IDProperty="MATERIAL_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="AMOUNT" Text="库存量" />
        </ext:GridPanel>
    </form>
    <script src="Bom.js"></script>
    <script>
        // 选中的物料交给打开本页的页面（其 onMaterialSelected(行数据)）
        document.addEventListener('click', function (e) {
            var tr = e.target.closest('tr[data-record]'); if (!tr) return;
            if (window.parent.onMaterialSelected) window.parent.onMaterialSelected(JSON.parse(tr.dataset.record));
            closeSelf();
        });
    </script>
</body>
</html>
