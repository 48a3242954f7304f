<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceCarePlan.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceCarePlan" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>保养计划</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnFlag" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="tpnlDeviceCareClassify" runat="server" Title="保养计划">
            <ext:Store ID="sreDeviceCareClassify" runat="server" OnReadData="LoadDeviceCareClassify">
                <ext:Model runat="server" IDProperty="GUID_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编码" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="CARE_TYPE" Text="保养类型" />
            <ext:Column runat="server" DataIndex="LAST_DATE" Text="上次保养日期" />
            <ext:Column runat="server" DataIndex="NEXT_DATE" Text="下次保养日期" />
        </ext:GridPanel>
    </form>
    <script src="../eams.js"></script>
    <script>
        function refresh() { reload('sreDeviceCareClassify'); }
        function doAdd() { popup('DeviceCarePlanAddForm.aspx'); }
        function doEdit() { var r = selectedRecord(); if (r) popup('DeviceCarePlanEditForm.aspx?CAREID=' + encodeURIComponent(r.GUID_ID)); }
        function doDelete() { deleteRows(); }
    </script>
</body>
</html>
