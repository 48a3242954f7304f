<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="wucIconChooser.ascx.cs" Inherits="ALSAREL.Site.UserControls.wucIconChooser" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucIconBrowser.ascx" TagName="wucIconBrowser" %>
<ext:Window ID="ImgChooserDlg" runat="server" Title="选择图标">
    <ext:ComboBox ID="cbxFilter" runat="server" FieldLabel="大小">
        <ext:ListItem runat="server" Text="全部" Value="" />
        <ext:ListItem runat="server" Text="16" Value="16/" />
        <ext:ListItem runat="server" Text="32" Value="32/" />
    </ext:ComboBox>
    <uc:wucIconBrowser ID="IconBrowser" runat="server" />
</ext:Window>
