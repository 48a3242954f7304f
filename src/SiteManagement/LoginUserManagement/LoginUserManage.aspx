<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LoginUserManage.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.LoginUserManagement.LoginUserManage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAppendProperty.ascx" TagName="wucAppendProperty" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>个人信息</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            <ext:Panel ID="Panel9" runat="server" Title="个人信息">
                <ext:Container ID="Container1" runat="server">
                    <ext:FieldSet ID="FieldSet2" runat="server" Title="基本信息">
                        <ext:TextField ID="USER_NUM" runat="server" FieldLabel="工号" ReadOnly="true" />
                        <ext:TextField ID="USER_ACCOUNT" runat="server" FieldLabel="账号" ReadOnly="true" />
                        <ext:TextField ID="USER_NAME" runat="server" FieldLabel="姓名" ReadOnly="true" />
                        <ext:TextField ID="USER_SEX" runat="server" FieldLabel="性别" ReadOnly="true" />
                        <ext:TextField ID="usercard" runat="server" FieldLabel="卡号" ReadOnly="true" />
                        <ext:TextField ID="ENABLE" runat="server" FieldLabel="启用" ReadOnly="true" />
                        <ext:TextField ID="ONLINE_STATE" runat="server" FieldLabel="在线" ReadOnly="true" />
                        <ext:TextField ID="LOGIN_DATE" runat="server" FieldLabel="最后登录" ReadOnly="true" />
                    </ext:FieldSet>
                    <ext:FieldSet ID="FieldSet3" runat="server" Title="联系方式">
                        <ext:TextField ID="MOBILE" runat="server" FieldLabel="手机" />
                        <ext:TextField ID="EMAIL" runat="server" FieldLabel="邮箱" />
                    </ext:FieldSet>
                    <ext:FormPanel ID="AppendPanel" runat="server" Title="附加属性">
                        <uc:wucAppendProperty ID="UserAppend" runat="server" PROPERTY_FUNCTION_ID="USER" />
                    </ext:FormPanel>
                    <ext:FieldSet ID="FieldSet4" runat="server" Title="记录">
                        <ext:TextField ID="CREATE_USERID" runat="server" FieldLabel="创建人" ReadOnly="true" />
                        <ext:TextField ID="CREATE_DATE" runat="server" FieldLabel="创建时间" ReadOnly="true" />
                        <ext:TextField ID="MODIFY_USERID" runat="server" FieldLabel="修改人" ReadOnly="true" />
                        <ext:TextField ID="MODIFY_DATE" runat="server" FieldLabel="修改时间" ReadOnly="true" />
                        <ext:TextArea ID="USER_REMARK" runat="server" FieldLabel="备注" ReadOnly="true" />
                    </ext:FieldSet>
                </ext:Container>
            </ext:Panel>
        </ext:Viewport>
    </form>
</body>
</html>
