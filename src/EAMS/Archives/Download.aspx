<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Download.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.Download" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>下载</title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
