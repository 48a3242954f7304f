<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialBomView.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialBomView" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>BOM版本</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnBomVersionID" runat="server" />
        <ext:Hidden ID="hdnType" runat="server" />
        <ext:Hidden ID="hdnMaterialCode" runat="server" />
        <ext:Hidden ID="hdnMaterialName" runat="server" />
        <ext:GridPanel ID="gpnlBom" runat="server" Title="BOM版本（点击一行查看物料树）">
            <ext:Store ID="sreBom" runat="server">
                <ext:Model runat="server" IDProperty="bomver_id" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="bomver_id" Text="版本ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="VERSION_NO" Text="版本号" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="创建日期" />
            <ext:RowSelectionModel runat="server" />
        </ext:GridPanel>
        <ext:TabPanel ID="tpnlBomVersionDetail" runat="server">
            <ext:TreePanel ID="treeNodeConfigList" runat="server" Title="物料树">
                <ext:TreeStore ID="treeStore" runat="server" />
                <ext:Model ID="Model2" runat="server" />
            </ext:TreePanel>
            <ext:GridPanel ID="gpnlBomDetail" runat="server" Title="明细" Hidden="true">
                <ext:Store ID="sreBomDetail" runat="server" OnReadData="sreBomDetail_ReadData" OnSubmitData="sreBomDetail_SubmitData" />
            </ext:GridPanel>
        </ext:TabPanel>
    </form>
    <script src="Bom.js"></script>
    <script>
        function showTree() { App.direct.InitMaterialTreeByBomId().then(function (j) { loadTree('treeNodeConfigList', j); }); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest('#gpnlBom tr[data-record]'); if (!tr) return;
            document.getElementById('hdnBomVersionID').value = JSON.parse(tr.dataset.record).bomver_id;
            showTree();
        });
        window.addEventListener('load', function () { if (document.getElementById('hdnBomVersionID').value) showTree(); });
    </script>
</body>
</html>
