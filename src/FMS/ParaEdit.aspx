<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ParaEdit.aspx.cs" Inherits="ALSAREL.Site.FMS.ParaEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>参数编辑</title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
