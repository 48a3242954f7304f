<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Portal.aspx.cs" Inherits="ALSAREL.Site.Frame.Portal" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>个人门户</title></head>
<body>
    <form id="form1" runat="server">
        <ext:Portal ID="ptlPreview" runat="server" Title="个人门户" />
    </form>
</body>
</html>
