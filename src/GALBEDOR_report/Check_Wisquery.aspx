<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Check_Wisquery.aspx.cs" Inherits="ALSAREL.Site.GALBEDOR_report.Check_Wisquery" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>报工查询</title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
