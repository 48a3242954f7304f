<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditPostManage.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.PostManagement.EditPostManage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>编辑岗位</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="selectPID" runat="server" />
        <ext:Panel ID="palEdit" runat="server" Title="编辑岗位">
            <ext:TreePanel ID="TreeDepart" runat="server" Title="所属部门（勾选一个）" />
            <ext:TextField ID="txtPOSITION_NAME" runat="server" FieldLabel="岗位名称" />
            <ext:TextField ID="txtPOSITION_DSCR" runat="server" FieldLabel="岗位描述" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            <ext:Button ID="btnCancel" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:Panel>
    </form>
</body>
</html>
