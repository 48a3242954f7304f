<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceRepairApplyAddForm.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceRepairApplyAddForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>维修申请</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnParaJson" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="维修申请">
            <ext:Hidden ID="hdnPID" runat="server" />
            <ext:Hidden ID="hdnDepartment" runat="server" />
            <ext:Hidden ID="hdnClassification" runat="server" />
            <ext:ComboBox ID="DeviceName" runat="server" FieldLabel="设备" DisplayField="DEVICE_NAME" ValueField="DEVICE_NO">
                <ext:Store runat="server" AutoLoad="false" />
            </ext:ComboBox>
            <ext:ComboBox ID="cbxClassification" runat="server" FieldLabel="维修类型" DisplayField="REPAIR_NAME" ValueField="REPAIR_ID">
                <ext:Store runat="server" AutoLoad="false" />
            </ext:ComboBox>
            <ext:ComboBox ID="cbxRepairLevel" runat="server" FieldLabel="维修等级">
                <ext:ListItem runat="server" Text="一般" Value="一般" />
                <ext:ListItem runat="server" Text="紧急" Value="紧急" />
            </ext:ComboBox>
            <ext:TextField ID="cbxREMARK" runat="server" FieldLabel="备注" />
        </ext:FormPanel>
        <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson('fpnlBasicInfo');" OnDirectClick="btnSave_Click" />
        <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
    </form>
    <script src="../eams.js"></script>
</body>
</html>
