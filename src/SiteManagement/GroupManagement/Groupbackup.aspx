<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Groupbackup.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.GroupManagement.Group" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>用户组管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Button ID="btnAdd" runat="server" Text="新增" Handler="doAdd()" />
        <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="doEdit()" />
        <ext:Button ID="btnRole" runat="server" Text="用户组角色" Handler="doRole()" />
        <ext:Button ID="btnDelete" runat="server" Text="删除" Handler="doDelete()" />
        <ext:TreePanel ID="treeGroup" runat="server" Title="用户组" Listeners-ItemClick-Handler="window.selNode=record.data;">
            <ext:TreeStore ID="GroupListStore" runat="server" OnReadData="GroupListStore_ReadData" />
            <ext:CheckColumn ID="Column1" runat="server" Text="启用" DataIndex="ENABLE" Listeners-CheckChange-Handler="App.direct.EnableChange(record.data.id, checked);" />
            <ext:TreeView ID="TreeView1" runat="server" Listeners-Drop-Handler="var r = data.records[0].data; App.direct.ChangeSeq(r.id, overModel.data.id, dropPosition, r.PARENT_ID, +r.SEQ, +overModel.data.SEQ).then(refreshTree);" />
        </ext:TreePanel>
        <iframe id="popup" style="width:100%;height:360px;border:0;display:none"></iframe>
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
        function refreshTree(tree) { location.reload(); }
        function afterPopup() { refreshTree(App.treeGroup); }
        function selected() { var n = window.selNode; if (!n || n.id == '100000') { alert('请先选择用户组'); return null; } return n; }
        function doAdd() { var n = window.selNode || { id: '100000', text: '系统用户组' }; popup('GroupCreateNew.aspx?ID=' + encodeURIComponent(n.id) + '&NAME=' + encodeURIComponent(n.text)); }
        function doEdit() { var n = selected(); if (n) popup('GroupEditWinForm.aspx?ID=' + encodeURIComponent(n.id)); }
        function doRole() { var n = selected(); if (n) popup('GroupOfRole.aspx?ID=' + encodeURIComponent(n.id)); }
        function doDelete() { var n = selected(); if (n && confirm('确定删除用户组“' + n.text + '”？')) App.direct.DeleteGroup(n.id); }
    </script>
</body>
</html>
