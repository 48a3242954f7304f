<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Outbound.aspx.cs" Inherits="ALSAREL.Site.WMS.Outbound" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>生产任务出库</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hidExpand" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlNeedOutboundList" runat="server" Title="待出库（单击选择）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="出库" Handler="save()" />
                <ext:Button runat="server" Text="物料明细" Handler="detail('gpnlNeedOutboundList')" />
            </ext:Toolbar>
            <ext:Store ID="sreNeedOutboundList" runat="server" OnReadData="LoadNeedOutboundList">
                <ext:Model ID="mdlNeedOutboundList" runat="server" IDProperty="ORDER_ID" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="任务号" />
            <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次号" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="任务数量" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="建单日期" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlCompleteOutboundList" runat="server" Title="已出库（单击选择）">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfStart" runat="server" FieldLabel="出库日期从" />
                <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
                <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('sreCompleteOutboundList', 'Read')" />
                <ext:Button runat="server" Text="物料明细" Handler="detail('gpnlCompleteOutboundList')" />
                <ext:Button runat="server" Text="撤销出库" Handler="cancel()" />
            </ext:Toolbar>
            <ext:Store ID="sreCompleteOutboundList" runat="server" OnReadData="LoadCompleteOutboundList">
                <ext:Model ID="mdlCompleteOutboundList" runat="server" IDProperty="ORDER_ID" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                <ext:ModelField runat="server" Name="OUTBOUND_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="任务号" />
            <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次号" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="任务数量" />
            <ext:Column runat="server" DataIndex="OUTBOUND_DATE" Text="出库日期" />
        </ext:GridPanel>
        <div id="materialDetail"></div>
    </form>
    <script>
        function reloadAll() { Ext.net.directEvent('sreNeedOutboundList', 'Read'); Ext.net.directEvent('sreCompleteOutboundList', 'Read'); }
        function detail(grid) { var r = one(grid); if (r) App.direct.GetGrid({ id: r.ORDER_ID }).then(function (html) { document.getElementById('materialDetail').innerHTML = html; }); }
        function save() { var r = rows('gpnlNeedOutboundList'); if (!r.length) { alert('请选择待出库的任务'); return; } setVal('hidJson', JSON.stringify(r)); App.direct.SaveOutboundInfo().then(reloadAll); }
        function cancel() { var r = rows('gpnlCompleteOutboundList'); if (!r.length) { alert('请选择已出库的任务'); return; } setVal('hidJson', JSON.stringify(r)); App.direct.CancelOutboundInfo().then(reloadAll); }
    </script>
</body>
</html>
