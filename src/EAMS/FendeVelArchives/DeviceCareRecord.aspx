<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceCareRecord.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceCareRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>保养记录</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDeviceClassification" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <ext:GridPanel ID="gpnlDeviceCareTask" runat="server" Title="保养记录">
            <ext:Store ID="sreDeviceLedger" runat="server" OnReadData="LoadDeviceLedger">
                <ext:Model ID="mdlDeviceLedger" runat="server" IDProperty="GUID_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编码" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="DEVICE_TYPE" Text="设备类型" />
            <ext:Column runat="server" DataIndex="DEVICE_CARE_TYPE" Text="保养类型" />
            <ext:Column runat="server" DataIndex="DEVICE_CARE_CYCLE" Text="周期（天）" />
            <ext:Column runat="server" DataIndex="LAST_DATE" Text="上次保养" />
            <ext:Column runat="server" DataIndex="NEXT_DATE" Text="应保养日期" />
            <ext:Column runat="server" DataIndex="CREATE_USER" Text="完成人" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="完成时间" />
        </ext:GridPanel>
    </form>
</body>
</html>
