<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceCareClassifyEditForm.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceCareClassifyEditForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>保养类型</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnParaJson" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="保养类型">
            <ext:TextField ID="CARE_ID" runat="server" FieldLabel="保养类型编号" Name="CARE_ID" ReadOnly="true" />
            <ext:TextField ID="CARE_NAME" runat="server" FieldLabel="保养类型名称" Name="CARE_NAME" />
        </ext:FormPanel>
        <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson('fpnlBasicInfo');" OnDirectClick="btnSave_Click" />
        <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
    </form>
    <script src="../eams.js"></script>
</body>
</html>
