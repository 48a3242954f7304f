<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceCarePlanAddForm.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceCarePlanAddForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>保养计划</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnParaJson" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="保养计划">
            <ext:TextField ID="txtDeviceNo" runat="server" FieldLabel="设备编码" Name="DEVICE_NO" />
            <ext:TextField ID="txtDeviceName" runat="server" FieldLabel="设备名称" Name="DEVICE_NAME" />
            <ext:ComboBox ID="cbxClassification" runat="server" FieldLabel="保养类型" DisplayField="CARE_NAME" ValueField="CARE_ID">
                <ext:Store runat="server" AutoLoad="false" />
            </ext:ComboBox>
            <ext:DateField ID="DateField4" runat="server" FieldLabel="上次保养日期" Name="LAST_DATE" />
            <ext:DateField ID="DateField5" runat="server" FieldLabel="下次保养日期" Name="NEXT_DATE" />
        </ext:FormPanel>
        <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson('fpnlBasicInfo');" OnDirectClick="btnSave_Click" />
        <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
    </form>
    <script src="../eams.js"></script>
</body>
</html>
