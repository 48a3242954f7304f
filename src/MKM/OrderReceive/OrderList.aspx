<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderList.aspx.cs" Inherits="ALSAREL.Site.MKM.OrderReceive.OrderList" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>订单录入</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidOrderEditPageID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlNewOrder" runat="server" Title="新订单（未发行）">
            <ext:Button runat="server" Text="直接发货" Handler="delivery()" />
            <ext:Store ID="sreNewOrder" runat="server" OnReadData="BindNewOrder">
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
        <ext:GridPanel ID="gpnlRecentOrder" runat="server" Title="已发行订单">
            <ext:DateField ID="dfdStart" runat="server" FieldLabel="开始日期" />
            <ext:DateField ID="dfdEnd" runat="server" FieldLabel="结束日期" />
            <ext:Button runat="server" Text="查询" Handler="readStore('sreRecentOrder')" />
            <ext:Button runat="server" Text="设计流程图" Handler="process('DesignCommand')" />
            <ext:Button runat="server" Text="生产通知单流程图" Handler="process('NoticeCommand')" />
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
            <ext:DirectEvent runat="server" Name="DesignCommand" OnEvent="XX" />
            <ext:DirectEvent runat="server" Name="NoticeCommand" OnEvent="XX2" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:600px;border:0;display:none"></iframe>
    </form>
    <script src="../mkm.js"></script>
    <script>
        function onPopupClosed() { readStore('sreNewOrder'); readStore('sreRecentOrder'); }
        function editPage(q) { return subPage('OrderEdit.aspx' + q, document.forms[0].elements['hidOrderEditPageID'].value); }
        function doAdd() { popup(editPage('')); }
        function doEdit() { var r = selectedOne('gpnlNewOrder', '请选择一个新订单'); if (r) popup(editPage('?OrderID=' + encodeURIComponent(r.ORDER_ID))); }
        function doDelete() { if (selectedRecords('gpnlNewOrder').length && confirm('确定删除所选订单？')) { postSelected('gpnlNewOrder', 'ORDER_ID'); App.direct.DeleteOrders(); } }
        function delivery() { var r = selectedOne('gpnlNewOrder', '请选择一个新订单'); if (r) App.direct.Delivery(r.ORDER_ID); }
        function process(name) { var r = selectedOne('gpnlRecentOrder', '请选择一个订单'); if (r) Ext.net.directEvent('gpnlRecentOrder', name, { commandName: name, orderId: r.ORDER_ID }); }
    </script>
</body>
</html>
