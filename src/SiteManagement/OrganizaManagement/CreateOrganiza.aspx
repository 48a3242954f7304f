<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CreateOrganiza.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.OrganizaManagement.CreateOrganiza" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>新增部门</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="CreateOrganizaManage" runat="server" />
        <ext:Panel ID="CreateOrganMPanel" runat="server" Title="新增部门">
            <ext:TextField ID="txtParentName" runat="server" FieldLabel="上级部门" ReadOnly="true" />
            <ext:TextField ID="txtCode" runat="server" FieldLabel="部门编号" />
            <ext:TextField ID="txtName" runat="server" FieldLabel="部门名称" AllowBlank="false" />
            <ext:Checkbox ID="cbscdept" runat="server" BoxLabel="筛选部门" />
            <ext:Checkbox ID="cbEnable" runat="server" BoxLabel="启用" Checked="true" />
            <ext:TextArea ID="txtRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="SaveOrganiza" runat="server" Text="保存" OnDirectClick="SaveOrganiza_Click" />
            <ext:Button ID="CanelSave" runat="server" Text="取消" Handler="window.parent.window.App.topWindow.close()" />
        </ext:Panel>
    </form>
</body>
</html>
