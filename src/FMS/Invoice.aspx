<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Invoice.aspx.cs" Inherits="ALSAREL.Site.FMS.Invoice" %>
<%@ Register Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>发票登记</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlInvoiceList" runat="server" Title="发票">
            <ext:Store ID="sreInvoiceList" runat="server" OnReadData="LoadInvoiceList">
                <ext:Model ID="mdlInvoiceList" runat="server" IDProperty="P_ID">
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="INVOICE_ID" />
                    <ext:ModelField runat="server" Name="INVOICE_TYPE" />
                    <ext:ModelField runat="server" Name="INVOICE_DATE" />
                    <ext:ModelField runat="server" Name="INVOICE_AMOUNT" />
                    <ext:ModelField runat="server" Name="CUSTOMER" />
                    <ext:ModelField runat="server" Name="REMARK" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="INVOICE_ID" Text="发票号" />
            <ext:Column runat="server" DataIndex="INVOICE_DATE" Text="开票日期" />
            <ext:Column runat="server" DataIndex="INVOICE_AMOUNT" Text="金额" />
            <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
        <ext:Button ID="btnNew" runat="server" Text="新增" Handler="showForm({})" />
        <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="var s=document.querySelector('#gpnlInvoiceList tr[data-record].x-selected'); if (s) showForm(JSON.parse(s.dataset.record));" />
        <ext:Button ID="btnDelete" runat="server" Text="删除" Handler="var s=document.querySelector('#gpnlInvoiceList tr[data-record].x-selected'); if (s) App.direct.DeleteInvoiceList(JSON.parse(s.dataset.record).P_ID);" />
        <ext:FormPanel ID="fplDetail" runat="server" Title="发票">
            <ext:Hidden ID="hdnPID" runat="server" />
            <ext:TextField ID="tfdSortID" runat="server" FieldLabel="发票号" />
            <ext:SelectBox ID="INVOICE_TYPE" runat="server" FieldLabel="类型">
                <ext:ListItem runat="server" Text="内贸" Value="1" />
                <ext:ListItem runat="server" Text="外贸" Value="2" />
                <ext:ListItem runat="server" Text="售后" Value="3" />
            </ext:SelectBox>
            <label>开票日期 <input id="INVOICE_DATE" type="date" /></label>
            <label>金额 <input id="INVOICE_AMOUNT" type="number" step="0.01" /></label>
            <label>客户 <input id="CUSTOMER" type="text" /></label>
            <label>备注 <input id="REMARK" type="text" /></label>
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson()" OnDirectClick="btnSave_Click" />
        </ext:FormPanel>
    </form>
    <script>
        var fields = ['INVOICE_DATE', 'INVOICE_AMOUNT', 'CUSTOMER', 'REMARK'];
        function showForm(r) {
            document.getElementById('fplDetail').style.display = '';
            document.getElementById('hdnPID').value = r.P_ID || '';
            document.getElementById('tfdSortID_input').value = r.INVOICE_ID || '';
            fields.forEach(function (n) { document.getElementById(n).value = n == 'INVOICE_DATE' && r[n] ? String(r[n]).substring(0, 10) : (r[n] == null ? '' : r[n]); });
            App.direct.GetInvoiceType();
        }
        function fillJson() {
            var o = { INVOICE_ID: document.getElementById('tfdSortID_input').value, INVOICE_TYPE: document.getElementById('INVOICE_TYPE_input').value };
            fields.forEach(function (n) { var v = document.getElementById(n).value; if (v !== '') o[n] = v; });
            document.getElementById('hdnJson').value = JSON.stringify(o);
        }
        window.addEventListener('load', function () { Ext.net.directEvent('sreInvoiceList', 'Read'); App.direct.GetInvoiceType(); });
        document.addEventListener('click', function (e) { var t = e.target.closest('tr[data-record]'); if (t) t.classList.toggle('x-selected'); });
    </script>
</body>
</html>
