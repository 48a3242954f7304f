<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TechnologyChange.aspx.cs" Inherits="ALSAREL.Site.MMS.TechnologyChange" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工艺变更</title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
