<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestHtml.aspx.cs" Inherits="ALSAREL.Site.WIS.TestHtml" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>测试</title></head>
<body>
    <form id="form1" runat="server">

    </form>

</body>
</html>
