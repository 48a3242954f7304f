<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ContractList.aspx.cs" Inherits="ALSAREL.Site.MKM.FinanceManage.ContractList" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>合同管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidSubPageID" runat="server" />
        <ext:Hidden ID="hdnAttachmentType" runat="server" Text="0" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlContract" runat="server" Title="合同">
            <ext:DateField ID="dfdStart" runat="server" FieldLabel="开始日期" />
            <ext:DateField ID="dfdEnd" runat="server" FieldLabel="结束日期" />
            <ext:Button runat="server" Text="查询" Handler="readStore('sreContract')" />
            <ext:Button runat="server" Text="查看" Handler="doView()" />
            <ext:Store ID="sreContract" runat="server" OnReadData="BindData">
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="CONTRACT_ID" />
                <ext:ModelField runat="server" Name="PROJECT_NAME" />
                <ext:ModelField runat="server" Name="CUSTOMER_NAME" />
                <ext:ModelField runat="server" Name="CONTRACT_DATE" />
                <ext:ModelField runat="server" Name="CONTRACT_PRICE" />
                <ext:ModelField runat="server" Name="CONTRACT_UNIT" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="CONTRACT_ID" Text="合同编号" />
            <ext:Column runat="server" DataIndex="PROJECT_NAME" Text="项目名称" />
            <ext:Column runat="server" DataIndex="CUSTOMER_NAME" Text="客户名称" />
            <ext:Column runat="server" DataIndex="CONTRACT_DATE" Text="签订日期" />
            <ext:Column runat="server" DataIndex="CONTRACT_PRICE" Text="合同金额" />
            <ext:Column runat="server" DataIndex="CONTRACT_UNIT" Text="单位" />
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:520px;border:0;display:none"></iframe>
    </form>
    <script src="../mkm.js"></script>
    <script>
        function onPopupClosed() { readStore('sreContract'); }
        function doAdd() { popup(subPage('ContractEdit.aspx', document.forms[0].elements['hidSubPageID'].value)); }
        function doEdit() { var r = selectedOne('gpnlContract'); if (r) popup(subPage('ContractEdit.aspx?PID=' + encodeURIComponent(r.P_ID), document.forms[0].elements['hidSubPageID'].value)); }
        function doView() { var r = selectedOne('gpnlContract'); if (r) popup('ContractView.aspx?PID=' + encodeURIComponent(r.P_ID)); }
        function doDelete() { if (selectedRecords('gpnlContract').length && confirm('确定删除所选合同及其附件？')) { postSelected('gpnlContract', 'P_ID'); App.direct.DeleteContract(); } }
    </script>
</body>
</html>
