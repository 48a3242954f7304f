<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Home.aspx.cs" Inherits="ALSAREL.Site.Frame.Home" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>首页</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <iframe src="Portal.aspx" style="width:100%;height:600px;border:0"></iframe>
    </form>
</body>
</html>
