<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="wucIconBrowser.ascx.cs" Inherits="ALSAREL.Site.UserControls.wucIconBrowser" %>
<ext:GridPanel ID="gridIcons" runat="server" Title="图标（点击选用）">
    <ext:Store ID="Store1" runat="server">
        <ext:ModelField runat="server" Name="name" />
        <ext:ModelField runat="server" Name="url" />
        <ext:ModelField runat="server" Name="size" />
    </ext:Store>
    <ext:Column runat="server" DataIndex="name" Text="图标" />
    <ext:Column runat="server" DataIndex="size" Text="大小" />
</ext:GridPanel>
