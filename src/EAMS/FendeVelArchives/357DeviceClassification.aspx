<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="357DeviceClassification.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.FendeVelDeviceClassification" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备分类</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnFlag" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="tpnlDeviceClassification" runat="server" Title="设备分类">
            <ext:Store ID="sreDeviceClassification" runat="server" OnReadData="LoadDeviceClassification">
                <ext:Model runat="server" IDProperty="SORT_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="SORT_ID" Text="分类编码" />
            <ext:Column runat="server" DataIndex="SORT_NAME" Text="分类名称" />
            <ext:Column runat="server" DataIndex="SORT_DSCR" Text="分类描述" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
    </form>
    <script src="../eams.js"></script>
    <script>
        function refresh() { reload('sreDeviceClassification'); }
        function doAdd() { popup('FendeVelDeviceAddForm.aspx'); }
        function doEdit() { var r = selectedRecord(); if (r) popup('FendeVelDeviceEditForm.aspx?SORTID=' + encodeURIComponent(r.SORT_ID)); }
        function doDelete() { deleteRows(); }
    </script>
</body>
</html>
