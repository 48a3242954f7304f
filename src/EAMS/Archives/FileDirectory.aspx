<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FileDirectory.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.FileDirectory" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>档案目录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnDirectoryPageID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button ID="btnItems" runat="server" Text="维护目录项" Handler="items();" />
        <ext:Button ID="btnSorts" runat="server" Text="适用设备分类" Handler="sorts();" />
        <ext:Button ID="btnPreview" runat="server" Text="预览" Handler="preview();" />
        <ext:GridPanel ID="gpnlDirectory" runat="server" Title="档案目录模板">
            <ext:Store ID="sreDirectory" runat="server" OnReadData="LoadDirectory">
                <ext:Model ID="mdlDirectory" runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DIRECTORY_NAME" Text="目录名称" />
            <ext:Column runat="server" DataIndex="DIRECTORY_DSCR" Text="目录描述" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
        <ext:FormPanel ID="fplDetail" runat="server" Title="目录模板" Hidden="true">
            <ext:Hidden ID="hdnPID" runat="server" />
            <ext:TextField ID="DIRECTORY_NAME" runat="server" FieldLabel="目录名称" />
            <ext:TextField ID="DIRECTORY_DSCR" runat="server" FieldLabel="目录描述" />
            <ext:TextArea ID="REMARK" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson();" OnDirectClick="btnSave_Click" />
        </ext:FormPanel>
        <div id="preview"></div>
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
        function val(id, v) { var i = document.getElementById(id + '_input'); if (v === undefined) return i.value; i.value = v == null ? '' : v; }
        function one() { var r = selectedRecords(); if (r.length != 1) { alert('请选择一个目录模板'); return null; } return r[0]; }
        function show(r) { document.getElementById('hdnPID').value = r.P_ID || ''; val('DIRECTORY_NAME', r.DIRECTORY_NAME); val('DIRECTORY_DSCR', r.DIRECTORY_DSCR); val('REMARK', r.REMARK); document.getElementById('fplDetail').style.display = ''; }
        function fillJson() { document.getElementById('hdnJson').value = JSON.stringify({ DIRECTORY_NAME: val('DIRECTORY_NAME'), DIRECTORY_DSCR: val('DIRECTORY_DSCR'), REMARK: val('REMARK') }); }
        function doAdd() { show({}); }
        function doEdit() { var r = one(); if (r) show(r); }
        function doDelete() { var r = one(); if (r && confirm('确定删除目录模板“' + r.DIRECTORY_NAME + '”及其目录项？')) App.direct.DeleteDirectory(r.P_ID); }
        function items() { var r = one(); if (r) popup('FileDirectoryEdit.aspx?ID=' + encodeURIComponent(document.getElementById('hdnDirectoryPageID').value) + '&PID=' + encodeURIComponent(r.P_ID)); }
        function sorts() { var r = one(); if (r) popup('DeviceSortFileDirectoryConfig.aspx?PID=' + encodeURIComponent(r.P_ID)); }
        // 预览：服务器给出目录项树的节点
        function list(nodes) { return '<ul>' + nodes.map(function (n) { return '<li>' + n.text + (n.ITEM_DSCR ? '（' + n.ITEM_DSCR + '）' : '') + (n.children ? list(n.children) : '') + '</li>'; }).join('') + '</ul>'; }
        function preview() { var r = one(); if (r) App.direct.GetGrid({ id: r.P_ID }).then(function (json) { document.getElementById('preview').innerHTML = list(JSON.parse(json)); }); }
    </script>
</body>
</html>
