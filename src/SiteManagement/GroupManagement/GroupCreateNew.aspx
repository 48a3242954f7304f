<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupCreateNew.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.GroupManagement.GroupCreateNew" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>新增用户组</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:FormPanel ID="FormPanel1" runat="server" Title="新增用户组">
            <ext:TextField ID="txtParentName" runat="server" FieldLabel="上级用户组" ReadOnly="true" />
            <ext:TextField ID="UserGroupCode" runat="server" FieldLabel="编号" />
            <ext:TextField ID="UserGroupName" runat="server" FieldLabel="名称" AllowBlank="false" />
            <ext:TextField ID="UserGroupRemark" runat="server" FieldLabel="备注" />
            <ext:Checkbox ID="cbEnable" runat="server" BoxLabel="启用" Checked="true" />
            <ext:Button ID="SaveGroup" runat="server" Text="保存" OnDirectClick="SaveGroup_Click" />
            <ext:Button ID="btnCancel" runat="server" Text="取消" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
</body>
</html>
