<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Organiza.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.OrganizManagement.Organiza" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>部门管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="OrganizaManage" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:TreePanel ID="treePanel" runat="server" Title="部门" Listeners-ItemClick-Handler="window.selNode=record.data;">
            <ext:TreeStore ID="TreeStore1" runat="server" OnReadData="GroupListStore_ReadData" />
            <ext:Model ID="Model1" runat="server" />
            <ext:TreeColumn ID="Column4" runat="server" Text="部门名称" DataIndex="text" />
            <ext:Column ID="Column2" runat="server" Text="编号" DataIndex="ORGANIZATION_CODE" />
            <ext:CheckColumn ID="Column5" runat="server" Text="启用" DataIndex="ENABLE" Listeners-CheckChange-Handler="App.direct.EnableChange(record.data.id, checked);" />
            <ext:CheckColumn ID="Column6" runat="server" Text="筛选部门" DataIndex="isscdept" Listeners-CheckChange-Handler="App.direct.EnableChange_1(record.data.id, checked);" />
            <ext:TreeView ID="TreeView1" runat="server" Listeners-Drop-Handler="var r = data.records[0].data; App.direct.ChangeSeq(r.id, overModel.data.id, dropPosition, r.PARENT_ID, +r.SEQ, +overModel.data.SEQ).then(refreshTree);" />
        </ext:TreePanel>
        <iframe id="popup" style="width:100%;height:320px;border:0;display:none"></iframe>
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
        function afterPopup() { refreshTree(App.treePanel); }
        function selected() { var n = window.selNode; if (!n) alert('请先选择部门'); return n; }
        function doAdd() { var n = window.selNode || { id: '100000', text: '部门' }; popup('../OrganizaManagement/CreateOrganiza.aspx?ID=' + encodeURIComponent(n.id) + '&NAME=' + encodeURIComponent(n.text)); }
        function doEdit() { var n = selected(); if (n && n.id != '100000') popup('../OrganizaManagement/EditOrganiza.aspx?ID=' + encodeURIComponent(n.id)); }
        function doDelete() { var n = selected(); if (n && n.id != '100000' && confirm('确定删除部门“' + n.text + '”？')) App.direct.DeleteOrganiza(n.id); }
    </script>
</body>
</html>
