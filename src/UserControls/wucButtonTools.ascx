<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="wucButtonTools.ascx.cs" Inherits="ALSAREL.Site.UserControls.wucButtonTools" %>
<ext:Hidden ID="hdnMenu" runat="server" />
<ext:Hidden ID="hdnUser" runat="server" />
<ext:Toolbar ID="btgButtonTools" runat="server" />
