<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PgdReport.aspx.cs" Inherits="ALSAREL.Site.WIS_WPC.PgdReport" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>派工单</title></head>
<body>
    <form id="form1" runat="server">
        <rsweb:ReportViewer ID="ReportViewer1" runat="server" LocalReport-ReportPath="WIS/Report/pgd.rdlc" />
    </form>
</body>
</html>
