<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceRepairRecord.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceRepairRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>维修记录</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnFlag" runat="server" />
        <ext:GridPanel ID="tpnlDeviceRepairRecord" runat="server" Title="维修记录">
            <ext:Store ID="sreDeviceClassification" runat="server" OnReadData="LoadDeviceRepairRecord">
                <ext:Model runat="server" IDProperty="GUID_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编码" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="REPAIR_TYPE" Text="维修类型" />
            <ext:Column runat="server" DataIndex="REPAIR_LEVEL" Text="维修等级" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="申请时间" />
            <ext:Column runat="server" DataIndex="MODIFY_DATE" Text="完成时间" />
        </ext:GridPanel>
    </form>
</body>
</html>
