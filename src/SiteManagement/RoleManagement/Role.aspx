<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Role.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.RoleManagement.Role" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>角色管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidRoleId" runat="server" />
        <ext:Hidden ID="hidParentId" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button ID="btnPermission" runat="server" Text="角色权限" Handler="doPermission()" />
        <ext:TreePanel ID="treeNodeConfigList" runat="server" Title="角色"
            Listeners-ItemClick-Handler="window.selNode=record.data;Ext.net.directEvent('treeNodeConfigList','Select',{ROLE_ID:record.data.id});">
            <ext:TreeStore ID="treeStore" runat="server" />
            <ext:Model ID="modelRole" runat="server" />
            <ext:TreeColumn ID="TreeColumn1" runat="server" Text="角色" DataIndex="text" />
            <ext:DirectEvent runat="server" Name="Select" OnEvent="RowSelect">
                <ext:Parameter runat="server" Name="ROLE_ID" Value="record.data.id" Mode="Raw" />
            </ext:DirectEvent>
        </ext:TreePanel>
        <ext:FormPanel ID="fplDetail" runat="server" Title="角色信息" Hidden="true">
            <ext:TextField ID="txtRoleName" runat="server" FieldLabel="角色名称" AllowBlank="false" />
            <ext:TextArea ID="txtRoleRemark" runat="server" FieldLabel="备注" />
            <ext:Checkbox ID="cbxEnabled" runat="server" BoxLabel="启用" Checked="true" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
        </ext:FormPanel>
        <iframe id="popup" style="width:100%;height:500px;border:0;display:none"></iframe>
    </form>
    <script>
        // 点击行选中/取消选中；selectedRecords() 取选中行的数据
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        function selectedRecords() { return [].map.call(document.querySelectorAll('tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        // 弹出页面（框架内），子页面以 window.parent.window.App.topWindow.close() 关闭
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; if (window.afterPopup) afterPopup(); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
    </script>
    <script>
        function afterPopup() { }
        // 新增：在所选角色下新建（清空角色ID，上级为所选角色）
        function doAdd() { var n = window.selNode || { id: '100000' }; document.getElementById('hidRoleId').value = ''; document.getElementById('hidParentId').value = n.id; document.getElementById('fplDetail').style.display = ''; document.getElementById('txtRoleName_input').value = ''; document.getElementById('txtRoleRemark_input').value = ''; }
        function doEdit() { if (!window.selNode) alert('请先选择角色'); else document.getElementById('fplDetail').style.display = ''; }
        function doDelete() { var n = window.selNode; if (n && n.id != '100000' && confirm('确定删除角色“' + n.text + '”？')) App.direct.DelNode(n.id).then(function (ok) { if (ok) location.reload(); else alert('删除失败'); }); }
        function doPermission() { var n = window.selNode; if (!n || n.id == '100000') { alert('请先选择角色'); return; } popup('RolePermission.aspx?ID=' + encodeURIComponent(n.id)); }
    </script>
</body>
</html>
