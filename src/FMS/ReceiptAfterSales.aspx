<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReceiptAfterSales.aspx.cs" Inherits="ALSAREL.Site.FMS.ReceiptAfterSales" %>
<%@ Register Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>售后收款</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnOrder" runat="server" />
        <ext:Hidden ID="hdnMoney" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:DateField ID="dfStart" runat="server" FieldLabel="下单日期" Format="Y-m-d" />
        <ext:DateField ID="dfEnd" runat="server" FieldLabel="至" Format="Y-m-d" />
        <ext:Button ID="btnSearch" runat="server" Text="查询" Handler="Ext.net.directEvent('sreReceiptList','Read')" />
        <ext:Button ID="btnOpen" runat="server" Text="收款" Handler="openMoney()" />
        <ext:GridPanel ID="gpnlReceiptList" runat="server" Title="待收款单据">
            <ext:Store ID="sreReceiptList" runat="server" OnReadData="LoadReceiptList">
                <ext:Model ID="mdlReceiptList" runat="server" IDProperty="ORDER_ID">
                    <ext:ModelField runat="server" Name="ORDER_ID" />
                    <ext:ModelField runat="server" Name="CUSTOMER" />
                    <ext:ModelField runat="server" Name="ORDER_AMOUNT" />
                    <ext:ModelField runat="server" Name="RECEIVED_AMOUNT" />
                    <ext:ModelField runat="server" Name="OPEN_AMOUNT" />
                    <ext:ModelField runat="server" Name="CREATE_DATE" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="任务单号" />
            <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
            <ext:Column runat="server" DataIndex="ORDER_AMOUNT" Text="金额" />
            <ext:Column runat="server" DataIndex="RECEIVED_AMOUNT" Text="已收款" />
            <ext:Column runat="server" DataIndex="OPEN_AMOUNT" Text="未收款" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="创建日期" />
        </ext:GridPanel>
        <ext:Window ID="winReceiveMoney" runat="server" Title="收款记录">
            <ext:GridPanel ID="gpnlMoney" runat="server">
                <ext:Store ID="sreMoney" runat="server" OnReadData="LoadMoney">
                    <ext:Model ID="mdlMoney" runat="server" IDProperty="P_ID">
                        <ext:ModelField runat="server" Name="P_ID" />
                        <ext:ModelField runat="server" Name="PAY_DATE" />
                        <ext:ModelField runat="server" Name="AMOUNT" />
                        <ext:ModelField runat="server" Name="REMARK" />
                    </ext:Model>
                </ext:Store>
                <ext:Column runat="server" DataIndex="PAY_DATE" Text="日期" />
                <ext:Column runat="server" DataIndex="AMOUNT" Text="金额" />
                <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            </ext:GridPanel>
            <label>日期 <input id="PAY_DATE" type="date" /></label>
            <label>金额 <input id="AMOUNT" type="number" step="0.01" /></label>
            <label>备注 <input id="REMARK" type="text" /></label>
            <ext:Button ID="btnAdd" runat="server" Text="添加" Handler="addMoney()" />
            <ext:Button ID="btnRemove" runat="server" Text="移除" Handler="var s=document.querySelector('#gpnlMoney tr[data-record].x-selected'); if (s) App.direct.RemoveMoney(JSON.parse(s.dataset.record).P_ID).then(function () { Ext.net.directEvent('sreReceiptList','Read'); });" />
            <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="document.getElementById('winReceiveMoney').style.display='none';" />
        </ext:Window>
    </form>
    <script>
        function openMoney() {
            var s = document.querySelector('#gpnlReceiptList tr[data-record].x-selected');
            if (!s) return;
            var r = JSON.parse(s.dataset.record);
            document.getElementById('hdnOrder').value = r.ORDER_ID;
            document.getElementById('hdnMoney').value = r.ORDER_AMOUNT;
            document.getElementById('winReceiveMoney').style.display = '';
            Ext.net.directEvent('sreMoney', 'Read');
        }
        function addMoney() {
            var v = { PAY_DATE: document.getElementById('PAY_DATE').value, AMOUNT: document.getElementById('AMOUNT').value, REMARK: document.getElementById('REMARK').value };
            App.direct.SaveMoney('', v).then(function () { Ext.net.directEvent('sreMoney', 'Read'); Ext.net.directEvent('sreReceiptList', 'Read'); });
        }
        window.addEventListener('load', function () { Ext.net.directEvent('sreReceiptList', 'Read'); });
        document.addEventListener('click', function (e) { var t = e.target.closest('tr[data-record]'); if (t) t.classList.toggle('x-selected'); });
    </script>
</body>
</html>
