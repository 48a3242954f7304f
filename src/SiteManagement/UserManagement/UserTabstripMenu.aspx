<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserTabstripMenu.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.UserManagement.UserTabstripMenu" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAppendProperty.ascx" TagName="wucAppendProperty" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>新增用户</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="UserAddTabResourceMgr" runat="server" />
        <ext:Hidden ID="hdUserId" runat="server" />
        <ext:TabPanel ID="TabPanel1" runat="server">
            <ext:Panel ID="BasicsPal" runat="server" Title="1 基本信息">
                <ext:Panel ID="Panel1" runat="server">
                    <ext:Panel ID="Panel3" runat="server">
                        <ext:TextField ID="UserNum" runat="server" FieldLabel="工号" AllowBlank="false" />
                        <ext:TextField ID="UserAccount" runat="server" FieldLabel="账号" AllowBlank="false" />
                        <ext:ComboBox ID="UserSex" runat="server" FieldLabel="性别"><ext:ListItem runat="server" Text="男" Value="男" /><ext:ListItem runat="server" Text="女" Value="女" /></ext:ComboBox>
                        <ext:ComboBox ID="UserEnable" runat="server" FieldLabel="启用"><ext:ListItem runat="server" Text="是" Value="是" /><ext:ListItem runat="server" Text="否" Value="否" /></ext:ComboBox>
                        <ext:ComboBox ID="IsManager" runat="server" FieldLabel="管理者"><ext:ListItem runat="server" Text="是" Value="是" /><ext:ListItem runat="server" Text="否" Value="否" /></ext:ComboBox>
                        <ext:TextField ID="CreateUser" runat="server" FieldLabel="创建人" ReadOnly="true" />
                        <ext:TextField ID="ModifyUser" runat="server" FieldLabel="修改人" ReadOnly="true" />
                    </ext:Panel>
                    <ext:Panel ID="Panel4" runat="server">
                        <ext:TextField ID="UserName" runat="server" FieldLabel="姓名" />
                        <ext:TextField ID="UserMobile" runat="server" FieldLabel="手机" />
                        <ext:TextField ID="UserEmail" runat="server" FieldLabel="邮箱" />
                        <ext:TextField ID="USERCARD" runat="server" FieldLabel="卡号" />
                        <ext:TextField ID="CreateTime" runat="server" FieldLabel="创建时间" ReadOnly="true" />
                        <ext:TextField ID="ModifyTime" runat="server" FieldLabel="修改时间" ReadOnly="true" />
                    </ext:Panel>
                </ext:Panel>
                <ext:Panel ID="Panel2" runat="server">
                    <ext:TextField ID="RoleName" runat="server" FieldLabel="角色" Hidden="true" />
                    <ext:TextArea ID="UserRemark" runat="server" FieldLabel="备注" />
                </ext:Panel>
                <ext:Button ID="SaveBasic" runat="server" Text="保存" OnDirectClick="SaveBasic_Click" />
                <ext:Button ID="CancelBasic" runat="server" Text="取消" OnDirectClick="CancelBasic_Click" />
            </ext:Panel>
            <ext:Panel ID="DepartmentPal" runat="server" Title="2 岗位">
                <ext:TreePanel ID="TreeDepart" runat="server" />
                <ext:Button ID="DepartmentSave" runat="server" Text="保存" OnDirectClick="DepartmentSave_Click" />
                <ext:Button ID="Button2" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
            </ext:Panel>
            <ext:Panel ID="RoleManage" runat="server" Title="3 角色">
                <ext:TreePanel ID="TreeRole" runat="server" />
                <ext:Button ID="btnRoleManage" runat="server" Text="保存" OnDirectClick="btnRoleManage_Click" />
                <ext:Button ID="Button3" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
            </ext:Panel>
            <ext:Panel ID="GroupPal" runat="server" Title="4 用户组">
                <ext:TreePanel ID="TreeGroupMain" runat="server" />
                <ext:Button ID="btnGroupSave" runat="server" Text="保存" OnDirectClick="btnGroupSave_Click" />
                <ext:Button ID="Button4" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
            </ext:Panel>
            <ext:FormPanel ID="AppendPanel" runat="server" Title="5 附加属性">
                <uc:wucAppendProperty ID="UserAppend" runat="server" PROPERTY_FUNCTION_ID="USER" />
                <ext:Button ID="btnAppend" runat="server" Text="保存" OnDirectClick="btnAppend_Event" />
                <ext:Button ID="CanelButton" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
            </ext:FormPanel>
        </ext:TabPanel>
    </form>
</body>
</html>
