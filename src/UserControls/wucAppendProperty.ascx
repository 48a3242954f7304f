<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="wucAppendProperty.ascx.cs" Inherits="ALSAREL.Site.UserControls.wucAppendProperty" %>
<ext:Panel ID="panelControl" runat="server" Title="附加属性" />
