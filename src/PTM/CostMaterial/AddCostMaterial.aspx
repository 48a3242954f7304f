<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddCostMaterial.aspx.cs" Inherits="ALSAREL.Site.PTM.CostMaterial.AddCostMaterial" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>添加备件</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidTask_ID" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <ext:TextField ID="txtMATERIAL_ID" runat="server" FieldLabel="物料编号" />
            <ext:TextField ID="txtMATERIAL_NAME" runat="server" FieldLabel="物料名称" />
            <ext:TextField ID="txtSPEC_DSCR" runat="server" FieldLabel="规格" />
            <ext:TextField ID="txtTEXTURE_DSCR" runat="server" FieldLabel="材质" />
            <ext:NumberField ID="txtMATERIAL_NUM" runat="server" FieldLabel="数量" />
            <ext:NumberField ID="txtMATERIAL_PRICE" runat="server" FieldLabel="单价" />
            <ext:TextArea ID="txtREMARK" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="parent.App.topWindow.close()" />
            <ext:GridPanel ID="gpnl" runat="server" Title="订单物料清单">
                <ext:Toolbar ID="Toolbar3" runat="server">
                    <ext:Button ID="btnAdd" runat="server" Text="添加所选" Handler="App.direct.AddPcureNeedMaterialSelect(JSON.stringify(picked('GridPanel1')), JSON.stringify(picked('gpnl')))" />
                    <ext:Button runat="server" Text="选用" Handler="pick('gpnl')" />
                </ext:Toolbar>
                <ext:Store ID="Store" runat="server" OnReadData="Store_ReadData">
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                    <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                    <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
                <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="用量" />
                <ext:RowSelectionModel runat="server" Mode="Multi" />
                <ext:GridView ID="GridView" runat="server" />
            </ext:GridPanel>
            <ext:Panel ID="Panel1" runat="server">
                <ext:GridPanel ID="GridPanel1" runat="server" Title="库存物料">
                    <ext:Button runat="server" Text="选用" Handler="pick('GridPanel1')" />
                    <ext:Store ID="Store1" runat="server" OnReadData="InitStore">
                        <ext:ModelField runat="server" Name="MATERIAL_ID" />
                        <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                        <ext:ModelField runat="server" Name="SPEC_DSCR" />
                        <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
                    <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                    <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                    <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
                    <ext:RowSelectionModel runat="server" Mode="Multi" />
                    <ext:GridView ID="GridView1" runat="server" />
                </ext:GridPanel>
            </ext:Panel>
        </ext:Viewport>
    </form>
    <script src="../../MKM/mkm.js"></script>
    <script>
        // 所选物料带上表单中的数量、单价、备注
        function picked(grid) { return selectedRecords(grid).map(function (r) { r.MATERIAL_NUMS = document.forms[0].elements["txtMATERIAL_NUM"].value || "1"; r.MATERIAL_PRICE = document.forms[0].elements["txtMATERIAL_PRICE"].value || "0"; r.MATERIAL_REMARK = document.forms[0].elements["txtREMARK"].value; return r; }); }
        function pick(grid) { var r = selectedOne(grid, "请选择一个物料"); if (r) App.direct.LoadShow(JSON.stringify([r])); }
    </script>
</body>
</html>
