<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CostAccount.aspx.cs" Inherits="ALSAREL.Site.FMS.CostAccount" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>成本核算</title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
