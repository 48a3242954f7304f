<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AfterSalesFile.aspx.cs" Inherits="ALSAREL.Site.PTM.Manage.AfterSalesFile" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>售后任务单附件</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager runat="server" />
        <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" Type="0" />
    </form>
</body>
</html>
