<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderDiscardList.aspx.cs" Inherits="ALSAREL.Site.MKM.OrderReceive.OrderDiscardList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>作废订单</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:GridPanel ID="gpnlDiscardOrder" runat="server" Title="作废的订单">
            <ext:Button runat="server" Text="激活" Handler="activate()" />
            <ext:Store ID="sreOrder" runat="server" OnReadData="BindOrder">
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="PROJECT_NAME" />
                <ext:ModelField runat="server" Name="CUSTOMER" />
                <ext:ModelField runat="server" Name="PLAN_DELIVERY_DATE" />
                <ext:ModelField runat="server" Name="CREATE_USER" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次号" />
            <ext:Column runat="server" DataIndex="PROJECT_NAME" Text="项目名称" />
            <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
            <ext:Column runat="server" DataIndex="PLAN_DELIVERY_DATE" Text="计划交货日期" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="录入时间" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="../mkm.js"></script>
    <script>
        function activate() { if (selectedRecords('gpnlDiscardOrder').length) { postSelected('gpnlDiscardOrder', 'ORDER_ID'); App.direct.ActiveOrder(); } else alert('请选择订单'); }
    </script>
</body>
</html>
