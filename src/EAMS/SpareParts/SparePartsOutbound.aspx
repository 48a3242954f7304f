<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SparePartsOutbound.aspx.cs" Inherits="ALSAREL.Site.EAMS.SpareParts.SparePartsOutbound" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>备件出库</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <ext:DateField ID="dfdOutboundDate" runat="server" FieldLabel="出库日期" />
        <ext:TextField ID="tfdPickPerson" runat="server" FieldLabel="领用人" />
        <ext:GridPanel ID="gpnlOutDemand" runat="server" Title="出库需求（选中后按需求出库）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="按需求出库" Handler="outbound()" />
            </ext:Toolbar>
            <ext:Store ID="sreOutDemand" runat="server" OnReadData="BindOutDemand"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="SOURCE_ID" Text="需求单号" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NO" Text="备件编码" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NAME" Text="备件名称" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NUM" Text="需求数量" />
            <ext:Column runat="server" DataIndex="INVENTORY" Text="库存" />
        </ext:GridPanel>
        <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备（点击设备筛选备件）"
            Listeners-ItemClick-Handler="setField('hdnDeviceID', record.data.TYPE == 'DEVICE' ? record.data.id : ''); Ext.net.directEvent('sreSpareParts', 'Read');" />
        <ext:GridPanel ID="gpnlSpareParts" runat="server" Title="备件（选中后手动出库）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="手动出库" Handler="manuelAdd()" />
            </ext:Toolbar>
            <ext:Store ID="sreSpareParts" runat="server" OnReadData="BindSpareParts"><ext:Model runat="server" IDProperty="ATTACHMENT_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="ATTACHMENT_NO" Text="编码" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="SPEC" Text="规格" />
            <ext:Column runat="server" DataIndex="INVENTORY" Text="库存" />
        </ext:GridPanel>
        <ext:DateField ID="dfdStart" runat="server" FieldLabel="开始日期" />
        <ext:DateField ID="dfdEnd" runat="server" FieldLabel="结束日期" />
        <ext:GridPanel ID="gpnlOutboundList" runat="server" Title="出库记录">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('sreOutboundList', 'Read')" />
            </ext:Toolbar>
            <ext:Store ID="sreOutboundList" runat="server" OnReadData="BindOutbound"><ext:Model runat="server" IDProperty="P_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="SOURCE_ID" Text="来源" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NO" Text="备件编码" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NAME" Text="备件名称" />
            <ext:Column runat="server" DataIndex="OUTBOUND_NUM" Text="出库数量" />
            <ext:Column runat="server" DataIndex="PICK_PERSON" Text="领用人" />
            <ext:Column runat="server" DataIndex="OUTBOUND_DATE" Text="出库日期" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
    </form>
    <script src="../../BOM/Bom.js"></script>
    <script>
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function ready() {
            if (!document.forms[0].elements['dfdOutboundDate'].value) { alert('请填写出库日期'); return false; }
            return true;
        }
        function reload() { ['sreOutDemand', 'sreSpareParts', 'sreOutboundList'].forEach(function (s) { Ext.net.directEvent(s, 'Read'); }); }
        function outbound() {
            var rows = selectedRecords('gpnlOutDemand');
            if (!rows.length) { alert('请选择出库需求'); return; }
            if (ready()) App.direct.Outbound(JSON.stringify(rows)).then(reload);
        }
        function manuelAdd() {
            var rows = selectedRecords('gpnlSpareParts'), list = [];
            if (!rows.length) { alert('请选择备件'); return; }
            if (!ready()) return;
            for (var i = 0; i < rows.length; i++) {
                var n = prompt('出库数量：' + rows[i].ATTACHMENT_NAME, '1'); if (n === null) return;
                list.push({ ATTACHMENT_ID: rows[i].ATTACHMENT_ID, OUTBOUND_NUM: n, OUTBOUND_REMARK: '' });
            }
            App.direct.ManuelAddSave(JSON.stringify(list)).then(reload);
        }
    </script>
</body>
</html>
