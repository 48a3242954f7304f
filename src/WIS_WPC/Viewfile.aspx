<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Viewfile.aspx.cs" Inherits="ALSAREL.Site.WIS_WPC.Viewfile" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>查看文件</title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
