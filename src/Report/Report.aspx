<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Report.aspx.cs" Inherits="ALSAREL.Site.Report.Report" %>
<form id="form1" runat="server"></form>
