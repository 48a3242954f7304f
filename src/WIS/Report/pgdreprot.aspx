<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pgdreprot.aspx.cs" Inherits="ALSAREL.Site.WIS.Report.pgdreprot" %>
<%@ Register Assembly="ALSAREL.Site" Namespace="ALSAREL.Site.WIS.Report" TagPrefix="my" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>派工单打印</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <my:MyReportViewer ID="ReportViewer1" runat="server" LocalReport-ReportPath="WIS/Report/pgd.rdlc" />
        <button type="button" onclick="window.print()">打印</button>
    </form>
</body>
</html>
