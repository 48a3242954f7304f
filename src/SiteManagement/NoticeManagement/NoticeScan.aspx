<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NoticeScan.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.NoticeManagement.NoticeScan" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>查看通知</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Panel ID="panelContent" runat="server" Title="通知公告" />
    </form>
</body>
</html>
