<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PersonalizedSetting.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.PersonalizedManagement.PersonalizedSetting" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>个性化设置</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:FormPanel ID="fplSetting" runat="server" Title="个性化设置">
            <ext:SelectBox ID="sbxMenuStyle" runat="server" FieldLabel="菜单样式">
                <ext:ListItem runat="server" Text="手风琴菜单" Value="0" />
                <ext:ListItem runat="server" Text="树形菜单" Value="1" />
                <ext:ListItem runat="server" Text="按钮菜单" Value="2" />
                <ext:ListItem runat="server" Text="大图标菜单" Value="3" />
            </ext:SelectBox>
            <ext:SelectBox ID="sbxTheme" runat="server" FieldLabel="系统主题">
                <ext:ListItem runat="server" Text="蓝色" Value="Blue" />
            </ext:SelectBox>
        </ext:FormPanel>
    </form>
    <script>
        function doSave() { App.direct.SavePersonalizedSetting().then(function (ok) { alert(ok ? '设置已保存，重新进入系统后生效' : '保存失败'); }); }
    </script>
</body>
</html>
