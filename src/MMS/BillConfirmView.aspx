<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BillConfirmView.aspx.cs" Inherits="ALSAREL.Site.MMS.BillConfirmView" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>料单确认结果</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:GridPanel ID="gpnlOrder" runat="server" Title="设计批次的物料需求与采购">
            <ext:Store ID="sreOrder" runat="server" OnReadData="sreOrder_ReadData">
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="UNIT" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                <ext:ModelField runat="server" Name="INVENTORY_NUM" />
                <ext:ModelField runat="server" Name="DISTRIBUTE_NUM" />
                <ext:ModelField runat="server" Name="ATTACHMENT_NUM" />
                <ext:ModelField runat="server" Name="INVENTORY_STATUS" />
                <ext:ModelField runat="server" Name="PURCHASE_NUM" />
                <ext:ModelField runat="server" Name="FIGURE_NUMBER" />
                <ext:ModelField runat="server" Name="REMARK" />
                <ext:ModelField runat="server" Name="BILL_CONFIRM_FLAG" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="需求数量" />
            <ext:Column runat="server" DataIndex="INVENTORY_NUM" Text="库存" />
            <ext:Column runat="server" DataIndex="DISTRIBUTE_NUM" Text="已分配" />
            <ext:Column runat="server" DataIndex="INVENTORY_STATUS" Text="库存满足(1)" />
            <ext:Column runat="server" DataIndex="PURCHASE_NUM" Text="采购数量" />
            <ext:Column runat="server" DataIndex="FIGURE_NUMBER" Text="图号" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
    </form>
</body>
</html>
