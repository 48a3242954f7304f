<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="User.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.UserManagement.User" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>用户管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button ID="btnResetPwd" runat="server" Text="重置密码" Handler="var r=selectedRecords();if(r.length)App.direct.ReptPwsUser(JSON.stringify(r));" />
        <ext:Button ID="btnEnable" runat="server" Text="启用/停用" Handler="selectedRecords().forEach(function(r){App.direct.EnableChange(r.USER_ID, r.ENABLE!=1);});" />
        <ext:GridPanel ID="UserManageGrid" runat="server" Title="用户">
            <ext:Store ID="UserStoreHeadColumn" runat="server" OnReadData="UserStoreHeadColumn_ReadData">
                <ext:ModelField runat="server" Name="USER_ID" />
                <ext:ModelField runat="server" Name="USER_NUM" />
                <ext:ModelField runat="server" Name="USER_ACCOUNT" />
                <ext:ModelField runat="server" Name="USER_NAME" />
                <ext:ModelField runat="server" Name="sex" />
                <ext:ModelField runat="server" Name="MOBILE" />
                <ext:ModelField runat="server" Name="EMAIL" />
                <ext:ModelField runat="server" Name="ENABLE" />
                <ext:ModelField runat="server" Name="enable_chinese" />
                <ext:ModelField runat="server" Name="online" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="USER_NUM" Text="工号" />
            <ext:Column runat="server" DataIndex="USER_ACCOUNT" Text="账号" />
            <ext:Column runat="server" DataIndex="USER_NAME" Text="姓名" />
            <ext:Column runat="server" DataIndex="sex" Text="性别" />
            <ext:Column runat="server" DataIndex="MOBILE" Text="手机" />
            <ext:Column runat="server" DataIndex="EMAIL" Text="邮箱" />
            <ext:Column runat="server" DataIndex="enable_chinese" Text="启用" />
            <ext:Column runat="server" DataIndex="online" Text="在线" />
        </ext:GridPanel>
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
        function afterPopup() { location.reload(); }
        function doAdd() { popup('UserTabstripMenu.aspx'); }
        function doEdit() { var r = selectedRecords(); if (r.length != 1) { alert('请选择一个用户'); return; } popup('UserEditWinForm.aspx?USER_ID=' + encodeURIComponent(r[0].USER_ID)); }
        function doDelete() { var r = selectedRecords(); if (r.length && confirm('确定删除选中的用户？')) App.direct.DeleteUsers(JSON.stringify(r)); }
    </script>
</body>
</html>
