<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderPrepareList.aspx.cs" Inherits="ALSAREL.Site.MKM.OrderReceive.OrderPrepareList" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>生产通知</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidSubPageID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlOrder" runat="server" Title="设计已完成的订单">
            <ext:Button runat="server" Text="查看并发行生产通知单" Handler="view()" />
            <ext:Button runat="server" Text="作废" Handler="discard()" />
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
        <ext:GridPanel ID="gpnlRecentOrder" runat="server" Title="已发行生产通知单的订单">
            <ext:DateField ID="dfdStart" runat="server" FieldLabel="开始日期" />
            <ext:DateField ID="dfdEnd" runat="server" FieldLabel="结束日期" />
            <ext:Button runat="server" Text="查询" Handler="readStore('sreRecentOrder')" />
            <ext:Store ID="sreRecentOrder" runat="server" OnReadData="BindRecentOrder">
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
            <ext:GridView ID="GridView2" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:600px;border:0;display:none"></iframe>
    </form>
    <script src="../mkm.js"></script>
    <script>
        function onPopupClosed() { readStore('sreOrder'); readStore('sreRecentOrder'); }
        function view() { var r = selectedOne('gpnlOrder', '请选择一个订单'); if (r) popup(subPage('OrderView2.aspx?OrderID=' + encodeURIComponent(r.ORDER_ID), document.forms[0].elements['hidSubPageID'].value)); }
        function discard() { if (selectedRecords('gpnlOrder').length && confirm('确定作废所选订单？')) { postSelected('gpnlOrder', 'ORDER_ID'); App.direct.DiscardOrders(); } }
    </script>
</body>
</html>
