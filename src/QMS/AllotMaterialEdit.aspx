<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AllotMaterialEdit.aspx.cs" Inherits="ALSAREL.Site.QMS.AllotMaterialEdit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>分配物料分类</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidChosePostion" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnl" runat="server" Title="未分配的物料分类">
            <ext:Button runat="server" Text="保存" Handler="App.direct.SavePostionMaterialSort(JSON.stringify(selectedRecords('gpnl')))" />
            <ext:Button runat="server" Text="关闭" Handler="closeSelf()" />
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
                <ext:Model runat="server" IDProperty="MATERIAL_SORT" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_SORT" Text="分类ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_SORT_DSCR" Text="分类名称" />
            <ext:Column runat="server" DataIndex="MATERIAL_DSCR" Text="分类描述" />
            <ext:GridView ID="GridView" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="../BOM/Bom.js"></script>
</body>
</html>
