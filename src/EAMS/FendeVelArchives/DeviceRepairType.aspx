<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceRepairType.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceRepairType" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>维修类型</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnFlag" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="tpnlDeviceRepairType" runat="server" Title="维修类型">
            <ext:Store ID="sreDeviceClassification" runat="server" OnReadData="LoadDeviceRepairType">
                <ext:Model runat="server" IDProperty="REPAIR_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="REPAIR_ID" Text="维修类型编号" />
            <ext:Column runat="server" DataIndex="REPAIR_NAME" Text="维修类型名称" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="创建时间" />
        </ext:GridPanel>
    </form>
    <script src="../eams.js"></script>
    <script>
        function refresh() { reload('sreDeviceClassification'); }
        function doAdd() { popup('DeviceRepairTypeAddForm.aspx'); }
        function doEdit() { var r = selectedRecord(); if (r) popup('DeviceRepairTypeEditForm.aspx?REPAIRID=' + encodeURIComponent(r.REPAIR_ID)); }
        function doDelete() { deleteRows(); }
    </script>
</body>
</html>
