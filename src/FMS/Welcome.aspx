<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Welcome.aspx.cs" Inherits="ALSAREL.Site.FMS.Welcome" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>财务管理</title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
