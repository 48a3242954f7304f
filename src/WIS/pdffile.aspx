<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pdffile.aspx.cs" Inherits="ALSAREL.Site.WIS.pdffile" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>文件</title></head>
<body>
    <form id="form1" runat="server">

    </form>

</body>
</html>
