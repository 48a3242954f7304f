<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderPrice.aspx.cs" Inherits="ALSAREL.Site.FMS.OrderPrice" %>
<%@ Register Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>价格估算</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnSubPageID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:DateField ID="dfStart" runat="server" FieldLabel="下单日期" Format="Y-m-d" />
        <ext:DateField ID="dfEnd" runat="server" FieldLabel="至" Format="Y-m-d" />
        <ext:Button ID="btnSearch" runat="server" Text="查询" Handler="readAll()" />
        <ext:Button ID="btnCalculate" runat="server" Text="估价" Handler="openLine('gpnlNeedEstimatePriceOrder','OrderMaterialPrice.aspx')" />
        <ext:Button ID="btnDQG" runat="server" Text="定签报" Handler="openLine('gpnlNeedEstimatePriceOrder','OrderMaterialPriceDQG.aspx')" />
        <ext:GridPanel ID="gpnlNeedEstimatePriceOrder" runat="server" Title="待估价">
            <ext:Store ID="sreNeedEstimatePriceOrder" runat="server" OnReadData="LoadNeedEstimatePriceOrder">
                <ext:Model ID="mdlNeedEstimatePriceOrder" runat="server" IDProperty="P_ID">
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="ORDER_ID" />
                    <ext:ModelField runat="server" Name="CUSTOMER" />
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                    <ext:ModelField runat="server" Name="CREATE_DATE" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="产品编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="产品名称" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="下单日期" />
            <ext:Grouping ID="Grouping1" runat="server" />
        </ext:GridPanel>
        <ext:Button ID="btnCalculate2" runat="server" Text="重新估价" Handler="openLine('gpnlCompleteEstimatePriceOrder','OrderMaterialPrice.aspx')" />
        <ext:Button ID="btnDetail" runat="server" Text="估价结果" Handler="showResult()" />
        <ext:Button ID="btnCancel" runat="server" Text="撤销估价" Handler="var r=selected('gpnlCompleteEstimatePriceOrder'); if (r) App.direct.CancelEstimatePriceOrder(r.P_ID);" />
        <ext:GridPanel ID="gpnlCompleteEstimatePriceOrder" runat="server" Title="已估价">
            <ext:Store ID="sreCompleteEstimatePriceOrder" runat="server" OnReadData="LoadCompleteEstimatePriceOrder">
                <ext:Model ID="mdlCompleteEstimatePriceOrder" runat="server" IDProperty="P_ID">
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="ORDER_ID" />
                    <ext:ModelField runat="server" Name="CUSTOMER" />
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                    <ext:ModelField runat="server" Name="CREATE_DATE" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="产品编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="产品名称" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="下单日期" />
            <ext:Grouping ID="Grouping2" runat="server" />
        </ext:GridPanel>
        <div id="result"></div>
    </form>
    <script>
        function selected(grid) {
            var s = document.querySelector('#' + grid + ' tr[data-record].x-selected');
            return s ? JSON.parse(s.dataset.record) : null;
        }
        function openLine(grid, page) {
            var r = selected(grid);
            if (r) location.href = page + '?PID=' + encodeURIComponent(r.P_ID) + '&ORDERID=' + encodeURIComponent(r.ORDER_ID)
                + '&MATERIALID=' + encodeURIComponent(r.MATERIAL_ID) + '&MATERIALNAME=' + encodeURIComponent(r.MATERIAL_NAME);
        }
        function showResult() {
            var r = selected('gpnlCompleteEstimatePriceOrder');
            if (r) App.direct.GetGrid({ id: r.P_ID }).then(function (html) { document.getElementById('result').innerHTML = html; });
        }
        function readAll() { Ext.net.directEvent('sreNeedEstimatePriceOrder', 'Read'); Ext.net.directEvent('sreCompleteEstimatePriceOrder', 'Read'); }
        window.addEventListener('load', readAll);
        document.addEventListener('click', function (e) { var t = e.target.closest('tr[data-record]'); if (t) { document.querySelectorAll('tr.x-selected').forEach(function (r) { if (r != t) r.classList.remove('x-selected'); }); t.classList.toggle('x-selected'); } });
    </script>
</body>
</html>
