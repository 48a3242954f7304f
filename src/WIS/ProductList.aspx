<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProductList.aspx.cs" Inherits="ALSAREL.Site.WIS.ProductList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>选择产品</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:GridPanel ID="gpnlItem" runat="server" Title="物料及 BOM 版本（单击选择）">
            <ext:Store runat="server" OnReadData="BindProduct">
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="version" />
                <ext:ModelField runat="server" Name="bomver_id" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="version" Text="版本" />
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        function rowSelected(grid, r) { window.parent.setMaterial(r); window.parent.window.App.topWindow.close(); }
    </script>
</body>
</html>
