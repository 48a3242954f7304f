<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PriceQueryCheck.aspx.cs" Inherits="ALSAREL.Site.PMS.PriceQueryCheck" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>询价审批</title></head>
<body>
    <form id="form1" runat="server">
        <ext:Hidden ID="hidInquiryId" runat="server" />
        <ext:Toolbar ID="Toolbar2" runat="server">
            <ext:TextField ID="txtPriceQueryName" runat="server" FieldLabel="询价名称" />
            <ext:Button ID="btnAddSave" runat="server" Text="保存报价" Handler="savePrices()" />
        </ext:Toolbar>
        <ext:GridPanel ID="gpPriceQueryDetail" runat="server" Title="询价明细（双击供应商、单价、到货天数、备注修改后保存）">
            <ext:Store ID="srePriceQuery" runat="server" OnReadData="InitgpPriceQueryDetail">
                <ext:Model ID="mdlDetail" runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="SUPPLIER_ID" />
                <ext:ModelField runat="server" Name="SUPPLIER_NAME" />
                <ext:ModelField runat="server" Name="SUPPLIER_ID_SELECT" />
                <ext:ModelField runat="server" Name="PRICE" />
                <ext:ModelField runat="server" Name="ARRIVAL_DAY" />
                <ext:ModelField runat="server" Name="REMARK" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格型号" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="SUPPLIER_ID" Text="供应商编码" />
            <ext:Column runat="server" DataIndex="SUPPLIER_NAME" Text="供应商名称" />
            <ext:Column runat="server" DataIndex="PRICE" Text="单价" />
            <ext:Column runat="server" DataIndex="ARRIVAL_DAY" Text="到货天数" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:Grouping ID="Grouping1" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="PmsPrice.js"></script>
</body>
</html>
