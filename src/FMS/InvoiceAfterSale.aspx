<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InvoiceAfterSale.aspx.cs" Inherits="ALSAREL.Site.FMS.InvoiceAfterSale" %>
<%@ Register Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>售后开票</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnOrder" runat="server" />
        <ext:Hidden ID="hdnOrderId" runat="server" />
        <ext:Hidden ID="hdnInvoice" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:DateField ID="dfStart" runat="server" FieldLabel="下单日期" Format="Y-m-d" />
        <ext:DateField ID="dfEnd" runat="server" FieldLabel="至" Format="Y-m-d" />
        <ext:Button ID="btnSearch" runat="server" Text="查询" Handler="Ext.net.directEvent('sreNeedInvoiceList','Read')" />
        <ext:Button ID="btnOpen" runat="server" Text="开票" Handler="openInvoices()" />
        <ext:GridPanel ID="gpnlNeedInvoiceList" runat="server" Title="待开票单据">
            <ext:Store ID="sreNeedInvoiceList" runat="server" OnReadData="LoadNeedInvoiceList">
                <ext:Model ID="mdlNeedInvoiceList" runat="server" IDProperty="ORDER_ID">
                    <ext:ModelField runat="server" Name="ORDER_ID" />
                    <ext:ModelField runat="server" Name="CUSTOMER" />
                    <ext:ModelField runat="server" Name="ORDER_AMOUNT" />
                    <ext:ModelField runat="server" Name="CREATE_DATE" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="任务单号" />
            <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
            <ext:Column runat="server" DataIndex="ORDER_AMOUNT" Text="金额" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="创建日期" />
            <ext:Grouping ID="Grouping1" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="winDetail" runat="server" Title="发票">
            <ext:GridPanel ID="gpnlInvoiceList" runat="server">
                <ext:Store ID="sreInvoiceList" runat="server" OnReadData="LoadInvoiceList">
                    <ext:Model ID="mdlInvoiceList" runat="server" IDProperty="P_ID">
                        <ext:ModelField runat="server" Name="P_ID" />
                        <ext:ModelField runat="server" Name="INVOICE_ID" />
                        <ext:ModelField runat="server" Name="INVOICE_DATE" />
                        <ext:ModelField runat="server" Name="INVOICE_AMOUNT" />
                        <ext:ModelField runat="server" Name="CUSTOMER" />
                        <ext:ModelField runat="server" Name="FLAG" />
                    </ext:Model>
                </ext:Store>
                <ext:Column runat="server" DataIndex="INVOICE_ID" Text="发票号" />
                <ext:Column runat="server" DataIndex="INVOICE_DATE" Text="开票日期" />
                <ext:Column runat="server" DataIndex="INVOICE_AMOUNT" Text="金额" />
                <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
                <ext:CheckboxSelectionModel runat="server" />
            </ext:GridPanel>
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson()" OnDirectClick="Save_Click" />
            <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="document.getElementById('winDetail').style.display='none';" />
        </ext:Window>
    </form>
    <script>
        function openInvoices() {
            var s = document.querySelector('#gpnlNeedInvoiceList tr[data-record].x-selected');
            if (!s) return;
            document.getElementById('hdnOrderId').value = JSON.parse(s.dataset.record).ORDER_ID;
            document.getElementById('winDetail').style.display = '';
            Ext.net.directEvent('sreInvoiceList', 'Read');
        }
        function fillJson() {
            document.getElementById('hdnOrder').value = JSON.stringify([{ ORDER_ID: document.getElementById('hdnOrderId').value }]);
            document.getElementById('hdnInvoice').value = JSON.stringify([].map.call(document.querySelectorAll('#gpnlInvoiceList tr[data-record].x-selected'), function (t) { return { P_ID: JSON.parse(t.dataset.record).P_ID }; }));
        }
        window.addEventListener('load', function () { Ext.net.directEvent('sreNeedInvoiceList', 'Read'); });
        document.addEventListener('click', function (e) { var t = e.target.closest('tr[data-record]'); if (t) t.classList.toggle('x-selected'); });
    </script>
</body>
</html>
