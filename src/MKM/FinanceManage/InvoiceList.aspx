<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InvoiceList.aspx.cs" Inherits="ALSAREL.Site.MKM.FinanceManage.InvoiceList" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>发票管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidSubPageID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlCustomer" runat="server" Title="发票">
            <ext:Button runat="server" Text="登记发票" Handler="location.href='InvoiceEdit.aspx'" />
            <ext:Store ID="sreNewOrder" runat="server">
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="CUSTOMER" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
    </form>
</body>
</html>
