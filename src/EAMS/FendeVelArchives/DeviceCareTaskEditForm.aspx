<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceCareTaskEditForm.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceCareTaskEditForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>保养任务</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnParaJson" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="保养任务">
            <ext:TextField ID="txtGUID_ID" runat="server" FieldLabel="任务编号" Name="GUID_ID" ReadOnly="true" />
            <ext:TextField ID="txtDeviceNo" runat="server" FieldLabel="设备编码" Name="DEVICE_NO" />
            <ext:TextField ID="txtDeviceName" runat="server" FieldLabel="设备名称" Name="DEVICE_NAME" />
            <ext:TextField ID="cbxClassification" runat="server" FieldLabel="设备类型" Name="DEVICE_TYPE" />
            <ext:ComboBox ID="cbxDeviceCareType" runat="server" FieldLabel="保养类型" DisplayField="CARE_NAME" ValueField="CARE_ID">
                <ext:Store runat="server" AutoLoad="false" />
            </ext:ComboBox>
            <ext:TextField ID="txtCARE_CYCLE" runat="server" FieldLabel="保养周期（天）" Name="DEVICE_CARE_CYCLE" />
            <ext:DateField ID="DateField4" runat="server" FieldLabel="上次保养日期" Name="LAST_DATE" />
            <ext:DateField ID="DateField5" runat="server" FieldLabel="下次保养日期" Name="NEXT_DATE" />
            <ext:TextField ID="txtWARN_DATE" runat="server" FieldLabel="提前提醒（天）" Name="WARN_DATE" />
        </ext:FormPanel>
        <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson('fpnlBasicInfo');" OnDirectClick="btnSave_Click" />
        <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
    </form>
    <script src="../eams.js"></script>
</body>
</html>
