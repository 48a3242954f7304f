<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UploadArchives.aspx.cs" Inherits="ALSAREL.Site.WIS.UploadArchives" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>产品档案</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:GridPanel ID="gpnl" runat="server" Title="自制成品、半成品（选择产品查看其电子档案）">
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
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
    </form>
    <script src="wis.js"></script>
    <script>
        function rowSelected(grid, r) { popup('Archives.aspx?objectId=' + encodeURIComponent(r.MATERIAL_ID)); }
    </script>
</body>
</html>
