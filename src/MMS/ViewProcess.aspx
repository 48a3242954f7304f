<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ViewProcess.aspx.cs" Inherits="ALSAREL.Site.MMS.ViewProcess" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>订单设计流程</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidOrderEditPageID" runat="server" />
        <ext:GridPanel ID="gpnlRecentOrder" runat="server" Title="订单设计流程">
            <ext:DateField ID="dfdStart" runat="server" FieldLabel="开始日期" />
            <ext:DateField ID="dfdEnd" runat="server" FieldLabel="结束日期" />
            <ext:Button ID="Button1" runat="server" Text="查询" Handler="readStore('sreRecentOrder')" />
            <ext:Button runat="server" Text="设计流程" Handler="var r=selectedOne('gpnlRecentOrder');if(r)Ext.net.directEvent('gpnlRecentOrder','Design',{commandName:'Design',orderId:r.ORDER_ID})" />
            <ext:Store ID="sreRecentOrder" runat="server" OnReadData="BindRecentOrder">
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="PROJECT_NAME" />
                <ext:ModelField runat="server" Name="CUSTOMER" />
                <ext:ModelField runat="server" Name="PLAN_DELIVERY_DATE" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次号" />
            <ext:Column runat="server" DataIndex="PROJECT_NAME" Text="项目名称" />
            <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
            <ext:Column runat="server" DataIndex="PLAN_DELIVERY_DATE" Text="计划交货日期" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="录入时间" />
            <ext:DirectEvent runat="server" Name="Design" OnEvent="XX" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:600px;border:0;display:none"></iframe>
    </form>
    <script src="../MKM/mkm.js"></script>
    <script>function ViewProcess(id) { popup('../MKM/ProcessView.ashx?ProcessInstanceID=' + id); }</script>
</body>
</html>
