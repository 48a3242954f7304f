<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderInformationQuery.aspx.cs" Inherits="ALSAREL.Site.MKM.OrderReceive.OrderInformationQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>订单查询</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidOrderEditPageID" runat="server" />
        <ext:GridPanel ID="gpnlRecentOrder" runat="server" Title="订单">
            <ext:DateField ID="dfdStart" runat="server" FieldLabel="开始日期" />
            <ext:DateField ID="dfdEnd" runat="server" FieldLabel="结束日期" />
            <ext:Button runat="server" Text="查询" Handler="readStore('sreRecentOrder')" />
            <ext:Button runat="server" Text="设计流程图" Handler="process('DesignCommand')" />
            <ext:Button runat="server" Text="生产通知单流程图" Handler="process('NoticeCommand')" />
            <ext:Button runat="server" Text="订单进度" Handler="status()" />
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
        function status() { var r = selectedOne('gpnlRecentOrder', '请选择一个订单'); if (r) popup('OrderDetailStatus.aspx?OrderID=' + encodeURIComponent(r.ORDER_ID)); }
        function process(name) { var r = selectedOne('gpnlRecentOrder', '请选择一个订单'); if (r) Ext.net.directEvent('gpnlRecentOrder', name, { commandName: name, orderId: r.ORDER_ID }); }
    </script>
</body>
</html>
