<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserNews.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.NoticeManagement.UserNews" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>新闻订阅</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidUserId" runat="server" />
        <ext:Hidden ID="hidTreeId" runat="server" />
        <ext:Hidden ID="hidParentTreeId" runat="server" />
        <ext:Toolbar ID="tbNews" runat="server">
            <ext:Button ID="btnOpen" runat="server" Text="保存订阅" Handler="saveSubscribe()" />
        </ext:Toolbar>
        <label><input type="checkbox" id="chkMessage" />消息提醒</label>
        <label><input type="checkbox" id="chkEmail" />邮件提醒</label>
        <ext:TreePanel ID="treeNodeTreeRoleConfig" runat="server" Title="新闻类型" />
    </form>
    <script>
        // 勾选的新闻类型（不含根节点）连同提醒方式保存
        function saveSubscribe() {
            var msg = document.getElementById('chkMessage').checked, mail = document.getElementById('chkEmail').checked;
            var rows = [].filter.call(document.querySelectorAll('input[name="treeNodeTreeRoleConfig_checked"]:checked'), function (b) { return b.value != '100000'; }).map(function (b) {
                var d = JSON.parse(b.parentNode.dataset.record);
                return { NEWS_TYPE_ID: b.value, MESSAGE_FLAG: String(msg || d.MESSAGE_FLAG == 'true'), EMAIL_FLAG: String(mail || d.EMAIL_FLAG == 'true') };
            });
            App.direct.SaveNodeTree(JSON.stringify(rows)).then(function (ok) { alert(ok ? '订阅已保存' : '请至少选择一个新闻类型'); });
        }
    </script>
</body>
</html>
