<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserEditWinForm.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.UserManagement.UserEditWinForm" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAppendProperty.ascx" TagName="wucAppendProperty" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>编辑用户</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="UserEditWFMan" runat="server" />
        <ext:Hidden ID="hdUserId" runat="server" />
        <ext:Panel ID="EditUserMesPal" runat="server" Title="基本信息">
            <ext:Panel ID="Panel5" runat="server">
                <ext:Panel ID="Panel6" runat="server">
                    <ext:TextField ID="USER_NUM" runat="server" FieldLabel="工号" />
                    <ext:TextField ID="USER_ACCOUNT" runat="server" FieldLabel="账号" />
                    <ext:ComboBox ID="USER_SEX" runat="server" FieldLabel="性别"><ext:ListItem runat="server" Text="男" Value="男" /><ext:ListItem runat="server" Text="女" Value="女" /></ext:ComboBox>
                    <ext:ComboBox ID="ENABLE" runat="server" FieldLabel="启用"><ext:ListItem runat="server" Text="是" Value="是" /><ext:ListItem runat="server" Text="否" Value="否" /></ext:ComboBox>
                    <ext:ComboBox ID="IsManager" runat="server" FieldLabel="管理者"><ext:ListItem runat="server" Text="是" Value="是" /><ext:ListItem runat="server" Text="否" Value="否" /></ext:ComboBox>
                    <ext:TextField ID="CREATE_USERID" runat="server" FieldLabel="创建人" ReadOnly="true" />
                    <ext:TextField ID="MODIFY_USERID" runat="server" FieldLabel="修改人" ReadOnly="true" />
                </ext:Panel>
                <ext:Panel ID="Panel7" runat="server">
                    <ext:TextField ID="USER_NAME" runat="server" FieldLabel="姓名" />
                    <ext:TextField ID="EMAIL" runat="server" FieldLabel="邮箱" />
                    <ext:TextField ID="MOBILE" runat="server" FieldLabel="手机" />
                    <ext:TextField ID="USERCARD" runat="server" FieldLabel="卡号" />
                    <ext:TextField ID="CREATE_DATE" runat="server" FieldLabel="创建时间" ReadOnly="true" />
                    <ext:TextField ID="MODIFY_DATE" runat="server" FieldLabel="修改时间" ReadOnly="true" />
                </ext:Panel>
            </ext:Panel>
            <ext:Panel ID="Panel8" runat="server">
                <ext:TextField ID="TextField14" runat="server" FieldLabel="角色" Hidden="true" />
                <ext:TextArea ID="USER_REMARK" runat="server" FieldLabel="备注" />
            </ext:Panel>
            <ext:Button ID="EditUserInfo" runat="server" Text="保存" OnDirectClick="EditUserInfo_Click" />
            <ext:Button ID="EditCanle" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:Panel>
        <ext:Panel ID="EditUserOrganiza" runat="server" Title="岗位">
            <ext:TreePanel ID="EditOrganizaTree" runat="server" />
            <ext:Button ID="SaveEditOrganiza" runat="server" Text="保存" OnDirectClick="SaveEditOrganiza_Click" />
            <ext:Button ID="EditOrganCancel" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:Panel>
        <ext:Panel ID="EditUserRole" runat="server" Title="角色">
            <ext:TreePanel ID="EditRoleTree" runat="server" />
            <ext:Button ID="SaveEditRole" runat="server" Text="保存" OnDirectClick="SaveEditRole_Click" />
            <ext:Button ID="EditRoleCancel" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:Panel>
        <ext:Panel ID="EditUserGroup" runat="server" Title="用户组">
            <ext:TreePanel ID="EditGroupTree" runat="server" />
            <ext:Button ID="SaveEditGroup" runat="server" Text="保存" OnDirectClick="SaveEditGroup_Click" />
            <ext:Button ID="EditGroupCancel" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:Panel>
        <ext:FormPanel ID="AppendPanel" runat="server" Title="附加属性">
            <uc:wucAppendProperty ID="UserAppend" runat="server" PROPERTY_FUNCTION_ID="USER" />
            <ext:Button ID="SaveAppend" runat="server" Text="保存" OnDirectClick="SaveAppend_Click" />
            <ext:Button ID="AppendCancel" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
</body>
</html>
