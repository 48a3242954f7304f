<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TechnologyDesign.aspx.cs" Inherits="ALSAREL.Site.MMS.TechnologyDesign" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工艺设计</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:GridPanel ID="gpnlUnDesignedOrder" runat="server" Title="待设计订单">
            <ext:Button runat="server" Text="设计" Handler="design('gpnlUnDesignedOrder')" />
            <ext:Store ID="sreUnDesignedOrder" runat="server" OnReadData="sreUnDesignedOrder_ReadData">
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="PROJECT_NAME" />
                <ext:ModelField runat="server" Name="CUSTOMER" />
                <ext:ModelField runat="server" Name="PLAN_DELIVERY_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次号" />
            <ext:Column runat="server" DataIndex="PROJECT_NAME" Text="项目名称" />
            <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
            <ext:Column runat="server" DataIndex="PLAN_DELIVERY_DATE" Text="计划交货日期" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlDesignedOrder" runat="server" Title="已设计订单">
            <ext:Button runat="server" Text="查看" Handler="design('gpnlDesignedOrder')" />
            <ext:Button runat="server" Text="退回设计" Handler="var r=selectedOne('gpnlDesignedOrder');if(r)App.direct.UnDesign(r.ORDER_ID).then(onPopupClosed)" />
            <ext:Store ID="sreDesignedOrder" runat="server" OnReadData="sreDesignedOrder_ReadData">
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="PROJECT_NAME" />
                <ext:ModelField runat="server" Name="CUSTOMER" />
                <ext:ModelField runat="server" Name="PLAN_DELIVERY_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次号" />
            <ext:Column runat="server" DataIndex="PROJECT_NAME" Text="项目名称" />
            <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
            <ext:Column runat="server" DataIndex="PLAN_DELIVERY_DATE" Text="计划交货日期" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:700px;border:0;display:none"></iframe>
    </form>
    <script src="../MKM/mkm.js"></script>
    <script>
        function onPopupClosed() { readStore('sreUnDesignedOrder'); readStore('sreDesignedOrder'); }
        function design(grid) { var r = selectedOne(grid, '请选择一个订单'); if (r) popup('TechnologyDesignDetail.aspx?OrderId=' + encodeURIComponent(r.ORDER_ID)); }
    </script>
</body>
</html>
