<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MarketOrderDocs.aspx.cs" Inherits="ALSAREL.Site.CS.MarketOrderDocs" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>订单文档</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" Type="0" />
    </form>
    <script>window.addEventListener('load', function () { refreshAttachments(); });</script>
</body>
</html>
