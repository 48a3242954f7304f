<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectProcess.aspx.cs" Inherits="ALSAREL.Site.BOM.SelectProcess" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>选择工序</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:GridPanel ID="gpnlProduct" runat="server" Title="选择（点击一行）">
            <ext:Store runat="server" OnReadData="BindProduct" />
            <ext:Column runat="server" DataIndex="PROCESS_ID" Text="工序ID" />
            <ext:Column runat="server" DataIndex="PROCESS_NAME" Text="工序" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
        </ext:GridPanel>
    </form>
    <script src="Bom.js"></script>
    <script>
        // 选中的工序（或 IsVirtual 时的自制物料）交给打开本页的页面
        document.addEventListener('click', function (e) {
            var tr = e.target.closest('tr[data-record]'); if (!tr) return;
            var r = JSON.parse(tr.dataset.record);
            if (r.PROCESS_ID && window.parent.onProcessSelected) window.parent.onProcessSelected(r);
            if (!r.PROCESS_ID && window.parent.onMaterialSelected) window.parent.onMaterialSelected(r);
            closeSelf();
        });
    </script>
</body>
</html>
