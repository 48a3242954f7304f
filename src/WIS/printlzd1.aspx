<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="printlzd1.aspx.cs" Inherits="ALSAREL.Site.WIS.printlzd1" %>
<%@ Register Assembly="FastReport" Namespace="FastReport.Web" TagPrefix="fr" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>流转单打印</title></head>
<body>
    <form id="form1" runat="server">
        <fr:WebReport ID="WebReport3" runat="server" />
        <button type="button" onclick="window.print()">打印</button>
        <button type="button" onclick="history.back()">返回</button>
    </form>
</body>
</html>
