<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="wucInfoPanel.ascx.cs" Inherits="ALSAREL.Site.UserControls.wucInfoPanel" %>
<ext:Panel ID="ImgDetailPanel" runat="server" Title="详细信息" />
