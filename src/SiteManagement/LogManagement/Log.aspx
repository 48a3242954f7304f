<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Log.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.LogManagement.Log" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>系统日志</title></head>
<body>
    <form id="form1" runat="server">
        <a href="LogQuery.aspx">日志查询</a> | <a href="LogAnalysis.aspx">日志统计</a>
    </form>
</body>
</html>
