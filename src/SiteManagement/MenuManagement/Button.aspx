<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Button.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.MenuManagement.Button" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>按钮管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="PageControlGrid" runat="server" Title="页面按钮">
            <ext:Store ID="PageControlStore" runat="server" OnReadData="InfoBind">
                <ext:ModelField runat="server" Name="CONTROL_ID" />
                <ext:ModelField runat="server" Name="CONTROL_CODE" />
                <ext:ModelField runat="server" Name="CONTROL_NAME" />
                <ext:ModelField runat="server" Name="CONTROL_IMG" />
                <ext:ModelField runat="server" Name="CONTROL_ACTION" />
                <ext:ModelField runat="server" Name="SEQ" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="CONTROL_CODE" Text="编号" />
            <ext:Column runat="server" DataIndex="CONTROL_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="CONTROL_ACTION" Text="动作" />
            <ext:Column runat="server" DataIndex="SEQ" Text="顺序" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:RowSelectionModel ID="RowSelectionModel2" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:400px;border:0;display:none"></iframe>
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
        function afterPopup() { location.reload(); }
        function doAdd() { popup('ButtonForm.aspx?ID='); }
        function doEdit() { var r = selectedRecords(); if (r.length != 1) { alert('请选择一个按钮'); return; } popup('ButtonForm.aspx?ID=' + encodeURIComponent(r[0].CONTROL_ID)); }
        function doDelete() { var r = selectedRecords(); if (r.length == 1 && confirm('确定删除按钮“' + r[0].CONTROL_NAME + '”？')) App.direct.DeletePageControl(r[0].CONTROL_ID); }
    </script>
</body>
</html>
