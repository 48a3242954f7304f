<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceCareTask.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceCareTask" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>保养任务</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnDeviceClassification" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button ID="btnComplete" runat="server" Text="保养完成" Handler="complete();" />
        <ext:GridPanel ID="gpnlDeviceCareTask" runat="server" Title="保养任务">
            <ext:Store ID="sreDeviceLedger" runat="server" OnReadData="LoadDeviceLedger">
                <ext:Model ID="mdlDeviceLedger" runat="server" IDProperty="GUID_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编码" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="DEVICE_TYPE" Text="设备类型" />
            <ext:Column runat="server" DataIndex="DEVICE_CARE_TYPE" Text="保养类型" />
            <ext:Column runat="server" DataIndex="DEVICE_CARE_CYCLE" Text="周期（天）" />
            <ext:Column runat="server" DataIndex="LAST_DATE" Text="上次保养" />
            <ext:Column runat="server" DataIndex="NEXT_DATE" Text="下次保养" />
            <ext:Column runat="server" DataIndex="WARN_DATE" Text="提前提醒（天）" />
        </ext:GridPanel>
    </form>
    <script src="../eams.js"></script>
    <script>
        function refresh() { reload('sreDeviceLedger'); }
        function doAdd() { popup('DeviceCareTaskAddForm.aspx'); }
        function doEdit() { var r = selectedRecord(); if (r) popup('DeviceCareTaskEditForm.aspx?CAREID=' + encodeURIComponent(r.GUID_ID)); }
        function doDelete() { deleteRows(); }
        function complete() { var r = selectedRecord(); if (r && confirm('设备“' + r.DEVICE_NAME + '”保养完成？')) App.direct.CompleteDevice(r.GUID_ID, r.DEVICE_NO); }
    </script>
</body>
</html>
