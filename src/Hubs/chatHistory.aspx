<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="chatHistory.aspx.cs" Inherits="ALSAREL.Site.Hubs.chatHistory" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>消息记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:Hidden ID="hdnToUserId" runat="server" />
        <ext:Hidden ID="hdnToUserName" runat="server" />
        <ext:Panel ID="panelUser" runat="server" Title="联系人">
            <ext:TreePanel ID="tpUser" runat="server" RootVisible="false" />
        </ext:Panel>
        <ext:TabPanel ID="tplCenter" runat="server" Title="消息记录" Html="<iframe id='frmHistory' style='width:100%;height:420px;border:0'></iframe>" />
    </form>
    <script type="text/javascript">
        // 选中一个联系人：右侧显示与其的消息记录
        function toUserClick(id, name) {
            document.getElementById('frmHistory').src = 'chatHistoryUser.aspx?toUserId=' + encodeURIComponent(id) + '&toUserName=' + encodeURIComponent(name);
        }
        function onTreeItemClick(record) {
            if (record.data.TYP == 'USER') { toUserClick(record.data.id, record.data.text); }
        }
    </script>
</body>
</html>
