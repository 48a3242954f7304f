<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProcessUploadFile.aspx.cs" Inherits="ALSAREL.Site.WIS.ProcessUploadFile" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工序文件</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Panel ID="Panel" runat="server">
            <ext:ComboBox ID="DocType" runat="server" FieldLabel="文件类型">
                <ext:ListItem runat="server" Text="工艺图档" Value="工艺图档" /><ext:ListItem runat="server" Text="操作说明" Value="操作说明" /><ext:ListItem runat="server" Text="检验说明" Value="检验说明" />
            </ext:ComboBox>
            <ext:TextField ID="Version" runat="server" FieldLabel="版本" />
            <ext:ComboBox ID="IsDefault" runat="server" FieldLabel="是否默认">
                <ext:ListItem runat="server" Text="是" Value="是" /><ext:ListItem runat="server" Text="否" Value="否" />
            </ext:ComboBox>
            <ext:Button ID="SaveInfo" runat="server" Text="保存" OnDirectClick="EditUserInfo_Click" />
            <ext:Button runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:Panel>
        <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" Type="20" />
    </form>
</body>
</html>
