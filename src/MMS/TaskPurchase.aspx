<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TaskPurchase.aspx.cs" Inherits="ALSAREL.Site.MMS.TaskPurchase" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>批次采购情况</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Viewport ID="vpTaskSplit" runat="server">
            <ext:GridPanel ID="gpnlOrder" runat="server" Title="批次采购情况">
                <ext:Store ID="sreOrder" runat="server" OnReadData="sreOrder_ReadData">
                    <ext:ModelField runat="server" Name="BATCH_CODE" />
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                    <ext:ModelField runat="server" Name="DEMAND_NUM" />
                    <ext:ModelField runat="server" Name="PLAN_ARRIVAL_DATE" />
                    <ext:ModelField runat="server" Name="ORDER_ID" />
                    <ext:ModelField runat="server" Name="SUPPLIER_NAME" />
                    <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                    <ext:ModelField runat="server" Name="PROCESS_STATUS" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次" />
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                <ext:Column runat="server" DataIndex="DEMAND_NUM" Text="需求数量" />
                <ext:Column runat="server" DataIndex="PLAN_ARRIVAL_DATE" Text="要求到货" />
                <ext:Column runat="server" DataIndex="ORDER_ID" Text="采购订单" />
                <ext:Column runat="server" DataIndex="SUPPLIER_NAME" Text="供应商" />
                <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="采购数量" />
                <ext:Column runat="server" DataIndex="PROCESS_STATUS" Text="审批步骤" />
            </ext:GridPanel>
        </ext:Viewport>
    </form>
</body>
</html>
