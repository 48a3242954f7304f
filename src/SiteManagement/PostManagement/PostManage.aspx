<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PostManage.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.PostManagement.PostManage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>岗位管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <uc:wucButtonTools ID="buttonTools" runat="server" />
            <ext:GridPanel ID="GrplPost" runat="server" Title="岗位">
                <ext:Store ID="StorePost" runat="server" OnReadData="StorePost_ReadData">
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="POSITION_NAME" />
                    <ext:ModelField runat="server" Name="POSITION_DSCR" />
                    <ext:ModelField runat="server" Name="DEPT_NAME" />
                    <ext:ModelField runat="server" Name="SEQ_NO" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="POSITION_NAME" Text="岗位名称" />
                <ext:Column runat="server" DataIndex="POSITION_DSCR" Text="岗位描述" />
                <ext:Column runat="server" DataIndex="DEPT_NAME" Text="所属部门" />
                <ext:Column runat="server" DataIndex="SEQ_NO" Text="序号" />
            </ext:GridPanel>
        </ext:Viewport>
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
        function afterPopup() { location.reload(); }
        function doAdd() { popup('CreateNewPost.aspx'); }
        function doEdit() { var r = selectedRecords(); if (r.length != 1) { alert('请选择一个岗位'); return; } popup('EditPostManage.aspx?P_ID=' + encodeURIComponent(r[0].P_ID)); }
        function doDelete() { var r = selectedRecords(); if (r.length && confirm('确定删除选中的岗位？')) App.direct.DeleteLine(JSON.stringify(r)); }
    </script>
</body>
</html>
