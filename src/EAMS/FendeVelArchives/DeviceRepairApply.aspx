<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceRepairApply.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceRepairApply" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>维修申请</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnFlag" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="tpnlDeviceRepairApply" runat="server" Title="维修申请">
            <ext:Store ID="sreDeviceClassification" runat="server" OnReadData="LoadDeviceRepairApply">
                <ext:Model runat="server" IDProperty="GUID_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编码" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="REPAIR_TYPE" Text="维修类型" />
            <ext:Column runat="server" DataIndex="REPAIR_LEVEL" Text="维修等级" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="申请时间" />
        </ext:GridPanel>
    </form>
    <script src="../eams.js"></script>
    <script>
        function refresh() { reload('sreDeviceClassification'); }
        function doAdd() { popup('DeviceRepairApplyAddForm.aspx'); }
        function doEdit() { var r = selectedRecord(); if (r) popup('DeviceRepairApplyEditForm.aspx?GUIDID=' + encodeURIComponent(r.GUID_ID)); }
        function doDelete() { deleteRows(); }
    </script>
</body>
</html>
