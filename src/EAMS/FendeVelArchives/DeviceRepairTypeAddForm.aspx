<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceRepairTypeAddForm.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceRepairTypeAddForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>维修类型</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnParaJson" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="维修类型">
            <ext:Hidden ID="hdnPID" runat="server" />
            <ext:Hidden ID="hdnDepartment" runat="server" />
            <ext:Hidden ID="hdnClassification" runat="server" />
            <ext:TextField ID="REPAIR_ID" runat="server" FieldLabel="维修类型编号" Name="REPAIR_ID" />
            <ext:TextField ID="REPAIR_NAME" runat="server" FieldLabel="维修类型名称" Name="REPAIR_NAME" />
        </ext:FormPanel>
        <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson('fpnlBasicInfo');" OnDirectClick="btnSave_Click" />
        <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
    </form>
    <script src="../eams.js"></script>
</body>
</html>
