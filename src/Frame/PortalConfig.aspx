<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PortalConfig.aspx.cs" Inherits="ALSAREL.Site.Frame.PortalConfig" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>门户配置</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnID" runat="server" />
        <ext:SelectBox ID="sbxColumn" runat="server" FieldLabel="列宽比例">
            <ext:ListItem runat="server" Text="三列 0.25:0.5:0.25" Value="0.25:0.5:0.25" />
            <ext:ListItem runat="server" Text="三列 0.33:0.33:0.34" Value="0.33:0.33:0.34" />
            <ext:ListItem runat="server" Text="两列 0.5:0.5" Value="0.5:0.5" />
            <ext:ListItem runat="server" Text="两列 0.7:0.3" Value="0.7:0.3" />
            <ext:ListItem runat="server" Text="一列 1" Value="1" />
        </ext:SelectBox>
        <ext:Button ID="btnApply" runat="server" Text="保存并预览" Handler="App.direct.InitPreview('1')" />
        <ext:Button ID="btnRefresh" runat="server" Text="刷新" Handler="App.direct.InitPreview('0')" />
        <ext:Portal ID="ptlPreview" runat="server" Title="门户预览" />
        <iframe id="detailFrame" style="width:100%;height:260px;border:0;display:none"></iframe>
    </form>
    <script>
        // 编辑栏目：ID 为栏目ID，或 2 位占位（列号+序号）表示新增
        function EditClick(e, toolEl, panel) {
            var f = document.getElementById('detailFrame');
            f.src = 'PortalConfigDetail.aspx?ID=' + encodeURIComponent(panel.id) + '&PID=' + encodeURIComponent(document.getElementById('hdnID').value);
            f.style.display = '';
        }
        function DeleteClick(e, toolEl, panel) {
            if (confirm('确定删除该栏目？')) App.direct.Delete(panel.id).then(function () { App.direct.InitPreview('0'); });
        }
    </script>
</body>
</html>
