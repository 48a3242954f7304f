<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Delivery.aspx.cs" Inherits="ALSAREL.Site.WMS.Delivery" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>发货</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlNeedOutboundList" runat="server" Title="待发货（单击选择）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="发货" Handler="send('SaveOutboundInfo')" />
                <ext:Button runat="server" Text="导出发货单" Handler="send('SaveAsExcelInfo')" />
            </ext:Toolbar>
            <ext:Store ID="sreNeedOutboundList" runat="server" OnReadData="LoadNeedOutboundList">
                <ext:Model ID="mdlNeedOutboundList" runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="RESOURCE_ID" Text="出货单号" />
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次号" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="发货数量" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="指示日期" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlCompleteOutboundList" runat="server" Title="已出库">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfStart" runat="server" FieldLabel="出库日期从" />
                <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
                <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('sreCompleteOutboundList', 'Read')" />
            </ext:Toolbar>
            <ext:Store ID="sreCompleteOutboundList" runat="server" OnReadData="LoadCompleteOutboundList">
                <ext:Model ID="Model1" runat="server" IDProperty="ORDER_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="单号" />
            <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次号" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="OUTBOUND_DATE" Text="出库日期" />
        </ext:GridPanel>
    </form>
    <script>
        function send(method) {
            var r = rows('gpnlNeedOutboundList'); if (!r.length) { alert('请选择待发货的行'); return; }
            setVal('hidJson', JSON.stringify(r)); App.direct[method]();
        }
    </script>
</body>
</html>
