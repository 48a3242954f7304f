<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BadReasonSet.aspx.cs" Inherits="ALSAREL.Site.WIS.BadReasonSet" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>不良原因设置</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="ngreason" runat="server" Title="不良原因">
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
                <ext:ModelField runat="server" Name="ng_id" />
                <ext:ModelField runat="server" Name="ngcode" />
                <ext:ModelField runat="server" Name="ngreason" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ngcode" Text="编号" />
            <ext:Column runat="server" DataIndex="ngreason" Text="不良原因" />
            <ext:GridView ID="GridView" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        function refresh() { reload('Store'); }
        function doAdd() { popup('CreateNgReason.aspx'); }
        function doEdit() { var r = selectedRecord(); if (r) popup('NgReasonEdit.aspx?ID=' + r.ng_id); }
        function doDelete() { var r = selectedRecord(); if (r && confirm('确定删除？')) App.direct.DeleteNgReason(String(r.ng_id)); }
    </script>
</body>
</html>
