<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RedirectFine.aspx.cs" Inherits="ALSAREL.Site.Report.RedirectFine" %>
<form id="form1" runat="server"></form>
