<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceSortFileDirectoryConfig.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.DeviceSortFileDirectoryConfig" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>适用设备分类</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidDirectoryId" runat="server" />
        <ext:TreePanel ID="treeNodeConfigList" runat="server" Title="勾选使用该目录模板的设备分类">
            <ext:TreeStore ID="treeStore" runat="server" />
        </ext:TreePanel>
        <ext:Button ID="btnSave" runat="server" Text="保存" Handler="save();" />
        <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
    </form>
    <script>
        function save() {
            var ids = [].map.call(document.querySelectorAll('#treeNodeConfigList input[type=checkbox]:checked'), function (c) { return c.value; }).join(',');
            App.direct.SaveNode(ids).then(function (ok) { alert(ok ? '保存成功' : '保存失败'); });
        }
    </script>
</body>
</html>
