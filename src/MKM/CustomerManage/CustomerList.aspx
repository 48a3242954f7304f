<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CustomerList.aspx.cs" Inherits="ALSAREL.Site.MKM.CustomerManage.CustomerList" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>客户管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidCustomerEditPageID" runat="server" />
        <ext:Hidden ID="hidReceiveAddressEditPageID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlCustomer" runat="server" Title="客户">
            <ext:Button ID="btnAddress" runat="server" Text="收货地址" Handler="doAddress()" />
            <ext:Store ID="sreCustomer" runat="server" OnReadData="BindCustomer">
                <ext:ModelField runat="server" Name="CUSTOM_ID" />
                <ext:ModelField runat="server" Name="CUSTOMER_CH_NAME" />
                <ext:ModelField runat="server" Name="CUSTOMER_CH_ALIAS" />
                <ext:ModelField runat="server" Name="CUSTOMER_COUNTRY" />
                <ext:ModelField runat="server" Name="AREA" />
                <ext:ModelField runat="server" Name="CUSTOMER_TRADE" />
                <ext:ModelField runat="server" Name="CUSTOMER_CONTACTOR" />
                <ext:ModelField runat="server" Name="CUSTOMER_TEL" />
                <ext:ModelField runat="server" Name="CUSTOMER_ADDRESS" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="CUSTOMER_CH_NAME" Text="客户名称" />
            <ext:Column runat="server" DataIndex="CUSTOMER_CH_ALIAS" Text="简称" />
            <ext:Column runat="server" DataIndex="CUSTOMER_COUNTRY" Text="国家" />
            <ext:Column runat="server" DataIndex="AREA" Text="地区" />
            <ext:Column runat="server" DataIndex="CUSTOMER_TRADE" Text="行业" />
            <ext:Column runat="server" DataIndex="CUSTOMER_CONTACTOR" Text="联系人" />
            <ext:Column runat="server" DataIndex="CUSTOMER_TEL" Text="电话" />
            <ext:Column runat="server" DataIndex="CUSTOMER_ADDRESS" Text="地址" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:420px;border:0;display:none"></iframe>
    </form>
    <script src="../mkm.js"></script>
    <script>
        function onPopupClosed() { readStore('sreCustomer'); }
        function doAdd() { popup(subPage('CustomerEdit.aspx', document.forms[0].elements['hidCustomerEditPageID'].value)); }
        function doEdit() { var r = selectedOne('gpnlCustomer', '请选择一个客户'); if (r) popup(subPage('CustomerEdit.aspx?CustomerID=' + encodeURIComponent(r.CUSTOM_ID), document.forms[0].elements['hidCustomerEditPageID'].value)); }
        function doAddress() { var r = selectedOne('gpnlCustomer', '请选择一个客户'); if (r) popup(subPage('ReceiveAddressEdit.aspx?CustomerID=' + encodeURIComponent(r.CUSTOM_ID), document.forms[0].elements['hidReceiveAddressEditPageID'].value)); }
        function doDelete() { var r = selectedRecords('gpnlCustomer'); if (r.length > 0 && confirm('确定删除所选客户？')) { postSelected('gpnlCustomer', 'CUSTOM_ID'); App.direct.DeleteCustomers(JSON.stringify(r)); } }
    </script>
</body>
</html>
