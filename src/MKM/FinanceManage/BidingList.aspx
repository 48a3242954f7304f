<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BidingList.aspx.cs" Inherits="ALSAREL.Site.MKM.FinanceManage.BidingList" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>投标费用</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidSubPageID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlBidingList" runat="server" Title="投标费用">
            <ext:DateField ID="dfdStart" runat="server" FieldLabel="开始日期" />
            <ext:DateField ID="dfdEnd" runat="server" FieldLabel="结束日期" />
            <ext:Button runat="server" Text="查询" Handler="readStore('sreBiding')" />
            <ext:Store ID="sreBiding" runat="server" OnReadData="BindData">
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="PROJECT_NAME" />
                <ext:ModelField runat="server" Name="CUSTOMER" />
                <ext:ModelField runat="server" Name="DOCUMENT_COST" />
                <ext:ModelField runat="server" Name="BID_BOND" />
                <ext:ModelField runat="server" Name="SERVICE_CHARGE" />
                <ext:ModelField runat="server" Name="BOND_RETURN_DATE" />
                <ext:ModelField runat="server" Name="INVOICE_ACCEPT_DATE" />
                <ext:ModelField runat="server" Name="REMARK" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:Column runat="server" DataIndex="PROJECT_NAME" Text="项目名称" />
            <ext:Column runat="server" DataIndex="CUSTOMER" Text="客户" />
            <ext:Column runat="server" DataIndex="DOCUMENT_COST" Text="标书费" />
            <ext:Column runat="server" DataIndex="BID_BOND" Text="投标保证金" />
            <ext:Column runat="server" DataIndex="SERVICE_CHARGE" Text="中标服务费" />
            <ext:Column runat="server" DataIndex="BOND_RETURN_DATE" Text="保证金退还日期" />
            <ext:Column runat="server" DataIndex="INVOICE_ACCEPT_DATE" Text="发票接收日期" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:420px;border:0;display:none"></iframe>
    </form>
    <script src="../mkm.js"></script>
    <script>
        function onPopupClosed() { readStore('sreBiding'); }
        function doAdd() { popup(subPage('BidingEdit.aspx?Add=1', document.forms[0].elements['hidSubPageID'].value)); }
        function doEdit() { var r = selectedOne('gpnlBidingList'); if (r) popup(subPage('BidingEdit.aspx?OrderID=' + encodeURIComponent(r.ORDER_ID), document.forms[0].elements['hidSubPageID'].value)); }
    </script>
</body>
</html>
