<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CreateNewPost.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.PostManagement.CreateNewPost" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>新增岗位</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />

        <ext:Panel ID="palCreat" runat="server" Title="新增岗位">
            <ext:TreePanel ID="TreeDepart" runat="server" Title="所属部门（勾选一个）" />
            <ext:TextField ID="txtPOSITION_NAME" runat="server" FieldLabel="岗位名称" />
            <ext:TextField ID="txtPOSITION_DSCR" runat="server" FieldLabel="岗位描述" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            <ext:Button ID="btnCancel" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:Panel>
    </form>
</body>
</html>
