<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UploadBomDocEdit1.aspx.cs" Inherits="ALSAREL.Site.WIS.UploadBomDocEdit1" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>产品文档</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnPIDPram" runat="server" />
        <ext:Panel ID="Panel2" runat="server">
            <ext:ComboBox ID="DocType" runat="server" FieldLabel="文件类型">
                <ext:ListItem runat="server" Text="产品图档" Value="产品图档" /><ext:ListItem runat="server" Text="操作说明" Value="操作说明" /><ext:ListItem runat="server" Text="检验说明" Value="检验说明" />
            </ext:ComboBox>
            <ext:TextField ID="Version" runat="server" FieldLabel="版本" />
            <ext:ComboBox ID="IsDefault" runat="server" FieldLabel="是否默认">
                <ext:ListItem runat="server" Text="是" Value="是" /><ext:ListItem runat="server" Text="否" Value="否" />
            </ext:ComboBox>
            <ext:Button ID="SaveInfo" runat="server" Text="保存" OnDirectClick="EditUserInfo_Click" />
            <ext:Button runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:Panel>
        <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" Type="10" />
    </form>
</body>
</html>
