<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PmsContractReport.aspx.cs" Inherits="ALSAREL.Site.PMS.PcureContractReport" %>
<%@ Register Assembly="CrystalDecisions" Namespace="CrystalDecisions.Web" TagPrefix="CR" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>采购合同</title></head>
<body>
    <form id="form1" runat="server">
        <CR:CrystalReportViewer ID="CrystalReportViewer1" runat="server" />
    </form>
</body>
</html>
