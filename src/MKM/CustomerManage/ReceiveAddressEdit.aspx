<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReceiveAddressEdit.aspx.cs" Inherits="ALSAREL.Site.MKM.CustomerManage.ReceiveAddressEdit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>收货地址</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidCustomerID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlReceiveAddress" runat="server" Title="收货地址（点选一行可修改）">
            <ext:Store ID="sreReceiveAddress" runat="server" OnReadData="BindReceiveAddress" OnBeforeStoreChanged="sreReceiveAddress_BeforeChange">
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="RECEIVE_ADDRESS" />
                <ext:ModelField runat="server" Name="RECEIVER" />
                <ext:ModelField runat="server" Name="TELEPHONE" />
                <ext:ModelField runat="server" Name="ZIPCODE" />
                <ext:ModelField runat="server" Name="DEFAULT_FLAG" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="RECEIVE_ADDRESS" Text="收货地址" />
            <ext:Column runat="server" DataIndex="RECEIVER" Text="收货人" />
            <ext:Column runat="server" DataIndex="TELEPHONE" Text="电话" />
            <ext:Column runat="server" DataIndex="ZIPCODE" Text="邮编" />
            <ext:Column runat="server" DataIndex="DEFAULT_FLAG" Text="默认(1)" />
            <ext:RowSelectionModel runat="server" Mode="Single" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <ext:Toolbar runat="server">
            <ext:TextField ID="TextField4" runat="server" FieldLabel="收货地址" />
            <ext:TextField ID="TextField1" runat="server" FieldLabel="收货人" />
            <ext:TextField ID="TextField2" runat="server" FieldLabel="电话" />
            <ext:TextField ID="TextField3" runat="server" FieldLabel="邮编" />
            <ext:Button runat="server" Text="新增" Handler="save('create')" />
            <ext:Button runat="server" Text="修改所选" Handler="save('update')" />
            <ext:Button runat="server" Text="删除所选" Handler="remove()" />
            <ext:Button runat="server" Text="设为默认" Handler="setDefault()" />
        </ext:Toolbar>
    </form>
    <script src="../mkm.js"></script>
    <script>
        var fields = { TextField4: 'RECEIVE_ADDRESS', TextField1: 'RECEIVER', TextField2: 'TELEPHONE', TextField3: 'ZIPCODE' };
        function save(action) {
            var r = action == 'create' ? {} : selectedOne('gpnlReceiveAddress', '请选择一个地址'); if (!r) return;
            for (var id in fields) r[fields[id]] = document.forms[0].elements[id].value;
            syncStore('sreReceiveAddress', action, [r]).then(function () { readStore('sreReceiveAddress'); });
        }
        function remove() { var r = selectedRecords('gpnlReceiveAddress'); if (r.length && confirm('确定删除所选地址？')) syncStore('sreReceiveAddress', 'destroy', r).then(function () { readStore('sreReceiveAddress'); }); }
        function setDefault() { var r = selectedOne('gpnlReceiveAddress', '请选择一个地址'); if (r) App.direct.SetDefault(r.P_ID).then(function () { readStore('sreReceiveAddress'); }); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('tr[data-record]'); if (!tr) return;
            var r = JSON.parse(tr.dataset.record); for (var id in fields) document.forms[0].elements[id].value = r[fields[id]] || '';
        });
    </script>
</body>
</html>
