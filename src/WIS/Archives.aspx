<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Archives.aspx.cs" Inherits="ALSAREL.Site.WIS.Archives" %>
<%@ Register TagPrefix="uc" TagName="wucArchivesUploaderExtend" Src="~/UserControls/wucArchivesUploaderExtend.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>电子档案</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Panel ID="PanelFile" runat="server">
            <uc:wucArchivesUploaderExtend ID="wucArchivesUploaderExtend" runat="server" />
        </ext:Panel>
    </form>
</body>
</html>
