<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeliveryListView.aspx.cs" Inherits="ALSAREL.Site.MKM.ProductSend.DeliveryListView" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>出货单</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnDeliveryNo" runat="server" />
        <ext:GridPanel ID="gpnlDeliveryList" runat="server" Title="出货明细">
            <ext:Store ID="sreDeliveryList" runat="server" OnReadData="BindDeliveryList">
                <ext:ModelField runat="server" Name="DELIVERY_NO" />
                <ext:ModelField runat="server" Name="MKM_ORDER_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="DELIVERY_NUM" />
                <ext:ModelField runat="server" Name="DELIVERY_TYPE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DELIVERY_NO" Text="出货单号" />
            <ext:Column runat="server" DataIndex="MKM_ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格型号" />
            <ext:Column runat="server" DataIndex="DELIVERY_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="DELIVERY_TYPE" Text="类别(1 产品 2 备件)" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
    </form>
</body>
</html>
