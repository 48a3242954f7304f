<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FendeVelDeviceEditForm.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.FendeVelDeviceEditForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备分类</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnParaJson" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="设备分类">
            <ext:TextField ID="SORT_ID" runat="server" FieldLabel="分类编码" Name="SORT_ID" ReadOnly="true" />
            <ext:TextField ID="SORT_NAME" runat="server" FieldLabel="分类名称" Name="SORT_NAME" />
            <ext:TextField ID="SORT_DSCR" runat="server" FieldLabel="分类描述" Name="SORT_DSCR" />
            <ext:TextArea ID="REMARK" runat="server" FieldLabel="备注" Name="REMARK" />
        </ext:FormPanel>
        <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson('fpnlBasicInfo');" OnDirectClick="btnSave_Click" />
        <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
    </form>
    <script src="../eams.js"></script>
</body>
</html>
