<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceRepairPerson.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceRepairPerson" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>维修完成</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnFlag" runat="server" />
        <uc:wucButtonTools ID="WucButtonTools1" runat="server" />
        <ext:Button ID="btnComplete" runat="server" Text="维修完成" Handler="complete();" />
        <ext:GridPanel ID="tpnlDeviceRepairPerson" runat="server" Title="待完成的维修申请">
            <ext:Store ID="sreDeviceClassification" runat="server" OnReadData="LoadDeviceRepairPerson">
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
        function complete() { var r = selectedRecord(); if (r && confirm('设备“' + r.DEVICE_NAME + '”维修完成？')) App.direct.CompleteDeviceRepairPerson(r.GUID_ID); }
    </script>
</body>
</html>
