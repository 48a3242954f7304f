<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TestRecord.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.TestRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>测试记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Label ID="lblTestRecord" runat="server" Text="测试记录" />
    </form>
</body>
</html>
