<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialRequre.aspx.cs" Inherits="ALSAREL.Site.QMS.MaterialRequre" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>上料要求</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
    </form>
</body>
</html>
