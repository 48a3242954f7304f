<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BidingEdit.aspx.cs" Inherits="ALSAREL.Site.MKM.FinanceManage.BidingEdit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>投标费用</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:FormPanel ID="fpnlBiding" runat="server" Title="投标费用">
            <ext:Hidden ID="hdnPID" runat="server" />
            <ext:DisplayField ID="dpfOrderID" runat="server" FieldLabel="订单号" />
            <ext:DisplayField ID="dpfProjectName" runat="server" FieldLabel="项目名称" />
            <ext:DisplayField ID="dpfCustomer" runat="server" FieldLabel="客户" />
            <ext:TextField ID="tfdOrderID" runat="server" FieldLabel="订单号" Hidden="true" />
            <ext:TextField ID="tfdProjectName" runat="server" FieldLabel="项目名称" Hidden="true" />
            <ext:TextField ID="tfdCustomer" runat="server" FieldLabel="客户" Hidden="true" />
            <ext:NumberField ID="nfdDocumentCost" runat="server" FieldLabel="标书费" />
            <ext:NumberField ID="nfdBidBond" runat="server" FieldLabel="投标保证金" />
            <ext:NumberField ID="nfdServiceCharge" runat="server" FieldLabel="中标服务费" />
            <ext:DateField ID="dfdBondReturnDate" runat="server" FieldLabel="保证金退还日期" />
            <ext:DateField ID="dfdInvoiceAcceptDate" runat="server" FieldLabel="发票接收日期" />
            <ext:TextField ID="tfdRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.Save()" />
        </ext:FormPanel>
    </form>
</body>
</html>
