<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PersonalInfo.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.PersonalizedManagement.PersonalInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>个人信息</title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
