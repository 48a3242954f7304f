<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PriceQueryManageDetailSelectElneto.aspx.cs" Inherits="ALSAREL.Site.PMS.PriceQueryManageDetailSelectElneto" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>选择需求物料（第三方）</title></head>
<body>
    <form id="form1" runat="server">
        <ext:Hidden ID="hidId" runat="server" />
        <ext:Hidden ID="hidName" runat="server" />
        <ext:GridPanel ID="gpPriceQuerySelect" runat="server" Title="采购需求（单击行选择）">
            <ext:Toolbar ID="Toolbar1" runat="server">
                <ext:Button ID="btnAdd" runat="server" Text="加入询价单" Handler="addSelected()" />
                <ext:NumberField ID="txtContractPrice" runat="server" FieldLabel="合同金额" Hidden="true" />
            </ext:Toolbar>
            <ext:Store ID="Store1" runat="server" OnReadData="InitgpPriceQuerySelect">
                <ext:Model ID="mdlSelect" runat="server" IDProperty="DEMAND_ID" />
                <ext:ModelField runat="server" Name="DEMAND_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SOURCE_ID" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="REMARK" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SOURCE_ID" Text="计划批次" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格型号" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:CheckboxSelectionModel ID="CheckboxSelectionModel2" runat="server" Mode="Multi" />
        </ext:GridPanel>
    </form>
    <script src="PmsPrice.js"></script>
</body>
</html>
