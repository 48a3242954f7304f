<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PortalPreview.aspx.cs" Inherits="ALSAREL.Site.Frame.PortalPreview" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>门户预览</title></head>
<body>
    <form id="form1" runat="server">
        <ext:Hidden ID="hdnID" runat="server" />
        <ext:Hidden ID="hdnPID" runat="server" />
        <iframe id="preview" src="Portal.aspx" style="width:100%;height:600px;border:0"></iframe>
    </form>
</body>
</html>
