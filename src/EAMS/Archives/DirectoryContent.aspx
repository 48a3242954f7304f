<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DirectoryContent.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.DirectoryContent" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>目录内容</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnPID" runat="server" />
        <ext:Hidden ID="hdnFlag" runat="server" />
        <ext:TreePanel ID="tpnlFileDirectory" runat="server" Title="档案目录" Listeners-ItemClick-Handler="pick(record.data);">
            <ext:TreeColumn ID="TreeColumn1" runat="server" Text="目录项" DataIndex="text" />
        </ext:TreePanel>
        <ext:Panel ID="pnlDirectoryContent" runat="server" Title="目录项内容">
            <uc:wucButtonTools ID="buttonTools" runat="server" />
            <ext:GridPanel ID="gpnlContent" runat="server">
                <ext:Store ID="sreContent" runat="server" OnReadData="LoadContent">
                    <ext:Model ID="mdlContent" runat="server" IDProperty="P_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="DATASOURCE_TYPE_DSCR" Text="数据源类型" />
                <ext:Column runat="server" DataIndex="DATASOURCE_NAME" Text="数据源" />
            </ext:GridPanel>
            <ext:FormPanel ID="fplDetail" runat="server" Title="内容" Hidden="true">
                <ext:SelectBox ID="sbxDatasourceType" runat="server" FieldLabel="数据源类型">
                    <ext:ListItem runat="server" Text="数据表" Value="TABLE" />
                    <ext:ListItem runat="server" Text="附件" Value="FILE" />
                </ext:SelectBox>
                <ext:SelectBox ID="sbxDatasource" runat="server" FieldLabel="数据源" DisplayField="NAME" ValueField="CODE">
                    <ext:Store ID="sreDatasource" runat="server" OnReadData="LoadDatasource">
                        <ext:Model ID="mdlDatasourc" runat="server" IDProperty="CODE" />
                    </ext:Store>
                </ext:SelectBox>
                <ext:Button ID="btnSave" runat="server" Text="保存" Handler="save();" />
            </ext:FormPanel>
        </ext:Panel>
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
        var cur = {};
        function sel(id, v, text) { var s = document.getElementById(id + '_input'); s.value = v || ''; s.onchange(); }
        function pick(n) { if (n.TYPE == 'DIRECTORY') return; document.getElementById('hdnPID').value = n.id; document.getElementById('fplDetail').style.display = 'none'; Ext.net.directEvent('sreContent', 'Read'); }
        function show(flag, r) { if (!document.getElementById('hdnPID').value) { alert('请先选择目录项'); return; } cur = r; document.getElementById('hdnFlag').value = flag; sel('sbxDatasourceType', r.DATASOURCE_TYPE); sel('sbxDatasource', r.DATASOURCE); document.getElementById('fplDetail').style.display = ''; }
        function doAdd() { show('1', {}); }
        function doEdit() { var r = selectedRecords(); if (r.length != 1) alert('请选择一条内容'); else show('0', r[0]); }
        function doDelete() { var r = selectedRecords(); if (r.length == 1 && confirm('确定删除该内容？')) App.direct.DeleteDirectoryContent(r[0].P_ID).then(function () { Ext.net.directEvent('sreContent', 'Read'); }); }
        function save() {
            document.getElementById('hdnJson').value = JSON.stringify({ P_ID: cur.P_ID, DATASOURCE_TYPE: document.getElementById('sbxDatasourceType_input').value, DATASOURCE: document.getElementById('sbxDatasource_input').value, MODIFY_DATE: cur.MODIFY_DATE || null });
            App.direct.SaveDirectoryContent().then(function (ok) { if (ok) { document.getElementById('fplDetail').style.display = 'none'; Ext.net.directEvent('sreContent', 'Read'); } });
        }
    </script>
</body>
</html>
