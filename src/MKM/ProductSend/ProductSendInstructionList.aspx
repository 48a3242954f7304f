<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProductSendInstructionList.aspx.cs" Inherits="ALSAREL.Site.MKM.ProductSend.ProductSendInstructionList" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>出货指示</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidSubPageID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlUserOrder" runat="server" Title="可发货的订单">
            <ext:Button runat="server" Text="出货指示" Handler="instruct()" />
            <ext:Store ID="sreUserOrder" runat="server" OnReadData="BindUserOrder">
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
            <ext:GridView ID="GridView2" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlDeliveryInstruction" runat="server" Title="我的出货指示（点选一行查看明细）">
            <ext:DateField ID="dfdStart" runat="server" FieldLabel="开始日期" />
            <ext:DateField ID="dfdEnd" runat="server" FieldLabel="结束日期" />
            <ext:Button runat="server" Text="查询" Handler="readStore('sreDeliveryInstruction')" />
            <ext:Button runat="server" Text="撤销指令" Handler="cancel()" />
            <ext:Store ID="sreDeliveryInstruction" runat="server" OnReadData="BindDeliveryInstruction">
                <ext:ModelField runat="server" Name="DELIVERY_NO" />
                <ext:ModelField runat="server" Name="MKM_ORDER_ID" />
                <ext:ModelField runat="server" Name="ITEM_COUNT" />
                <ext:ModelField runat="server" Name="INSTRUCT_USER" />
                <ext:ModelField runat="server" Name="INTRUCT_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DELIVERY_NO" Text="出货单号" />
            <ext:Column runat="server" DataIndex="MKM_ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="ITEM_COUNT" Text="项数" />
            <ext:Column runat="server" DataIndex="INTRUCT_DATE" Text="指示时间" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <div id="details"></div>
        <iframe id="popup" style="width:100%;height:520px;border:0;display:none"></iframe>
    </form>
    <script src="../mkm.js"></script>
    <script>
        function onPopupClosed() { readStore('sreUserOrder'); readStore('sreDeliveryInstruction'); }
        function instruct() { var r = selectedOne('gpnlUserOrder', '请选择一个订单'); if (r) popup(subPage('FinishedOrderList.aspx?OrderID=' + encodeURIComponent(r.ORDER_ID), document.forms[0].elements['hidSubPageID'].value)); }
        function cancel() { var r = selectedOne('gpnlDeliveryInstruction', '请选择一条出货指示'); if (r && confirm('确定撤销出货指令 ' + r.DELIVERY_NO + '？')) App.direct.CancelInstruction(r.DELIVERY_NO); }
        // 明细表格中的类别
        function renderType(v) { return v == 1 ? '产品' : v == 2 ? '备件' : v; }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlDeliveryInstruction tr[data-record]'); if (!tr) return;
            App.direct.GetDetails({ deliveryNo: JSON.parse(tr.dataset.record).DELIVERY_NO }).then(function (html) { document.getElementById('details').innerHTML = html; });
        });
    </script>
</body>
</html>
