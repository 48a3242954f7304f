<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PersonalTask.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.PersonalizedManagement.PersonalTask" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>个人任务</title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
