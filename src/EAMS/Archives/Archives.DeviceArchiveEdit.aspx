<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Archives.DeviceArchiveEdit.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.DeviceArchiveEdit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备档案上传</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" />
        <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
    </form>
</body>
</html>
