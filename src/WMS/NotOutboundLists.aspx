<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NotOutboundLists.aspx.cs" Inherits="ALSAREL.Site.WMS.NotOutboundLists" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>欠料出库</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlNotOutboundMaterial" runat="server" Title="欠料（单击选择）">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfStart" runat="server" FieldLabel="日期从" />
                <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
                <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('sreNotOutboundMaterial', 'Read')" />
                <ext:Button runat="server" Text="出库" Handler="outbound()" />
            </ext:Toolbar>
            <ext:Store ID="sreNotOutboundMaterial" runat="server" OnReadData="LoadNotOutboundMaterial">
                <ext:Model runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                <ext:ModelField runat="server" Name="OUTBOUND_NUM" />
                <ext:ModelField runat="server" Name="OWE_NUM" />
                <ext:ModelField runat="server" Name="INVENTORY_NUM" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="工单号" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="应出数量" />
            <ext:Column runat="server" DataIndex="OUTBOUND_NUM" Text="已出数量" />
            <ext:Column runat="server" DataIndex="OWE_NUM" Text="欠料数量" />
            <ext:Column runat="server" DataIndex="INVENTORY_NUM" Text="库存" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="日期" />
        </ext:GridPanel>
    </form>
    <script>
        function outbound() { var r = rows('gpnlNotOutboundMaterial'); if (!r.length) { alert('请选择欠料'); return; } setVal('hidJson', JSON.stringify(r)); App.direct.Outbound().then(function () { Ext.net.directEvent('sreNotOutboundMaterial', 'Read'); }); }
    </script>
</body>
</html>
