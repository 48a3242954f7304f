<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="lzdprint.aspx.cs" Inherits="ALSAREL.Site.WIS_WPC.lzdprint" %>
<%@ Register Assembly="FastReport" Namespace="FastReport.Web" TagPrefix="fr" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>流转单</title></head>
<body>
    <form id="form1" runat="server">
        <fr:WebReport ID="WebReport1" runat="server" />
        <button type="button" onclick="window.print()">打印</button>
        <button type="button" onclick="window.close()">关闭</button>
    </form>
</body>
</html>
