<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="storeKeeperEdit.aspx.cs" Inherits="ALSAREL.Site.WMS.storeKeeperEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>库管员</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="save(); return false">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="personid" runat="server" />
        <ext:Hidden ID="hdWarehouseid" runat="server" />
        <ext:Hidden ID="hduserid" runat="server" />
        <ext:FormPanel ID="FormPanel1" runat="server" Title="库管员（回车保存）">
            <ext:TextField ID="Warehouse_code" runat="server" FieldLabel="仓库代码" ReadOnly="true" />
            <ext:TextField ID="Warehouse_name" runat="server" FieldLabel="仓库名称" ReadOnly="true" />
            <ext:TextField ID="create_user" runat="server" FieldLabel="库管员" onchange="setVal('personid', this.value)" />
            <ext:TextField ID="note" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            <ext:Button ID="btnCamcel" runat="server" Text="返回" Handler="location.href='WMSStoreKeeper.aspx'" />
        </ext:FormPanel>
    </form>
    <script>
        function save() { App.direct.btnSave_Click().then(function (ok) { if (ok) location.href = 'WMSStoreKeeper.aspx'; }); }
    </script>
</body>
</html>
