<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PersonalLog.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.PersonalizedManagement.PersonalLog" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>个人日志</title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
