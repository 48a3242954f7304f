<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditOrganiza.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.OrganizaManagement.EditOrganiza" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>编辑部门</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="EditOrganizaManager" runat="server" />
        <ext:FormPanel ID="EditOrganPanel" runat="server" Title="编辑部门">
            <ext:TextField ID="txtCode" runat="server" FieldLabel="部门编号" />
            <ext:TextField ID="txtName" runat="server" FieldLabel="部门名称" AllowBlank="false" />
            <ext:Checkbox ID="cbscdept" runat="server" BoxLabel="筛选部门" />
            <ext:Checkbox ID="cbEnable" runat="server" BoxLabel="启用" />
            <ext:TextArea ID="txtRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="BtnEditOrganiza" runat="server" Text="保存" OnDirectClick="BtnEditOrganiza_Click" />
            <ext:Button ID="CanelSave" runat="server" Text="取消" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
</body>
</html>
