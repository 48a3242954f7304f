<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TechnologyDesignFile.aspx.cs" Inherits="ALSAREL.Site.MMS.TechnologyDesignFile" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工艺设计附件</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" />
    </form>
</body>
</html>
