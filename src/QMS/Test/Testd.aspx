<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Testd.aspx.cs" Inherits="ALSAREL.Site.QMS.Test.Testd" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>测试</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <ext:GridPanel ID="GridPanel1" runat="server" />
        </ext:Viewport>
    </form>
</body>
</html>
