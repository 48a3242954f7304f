<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="chatWindow.aspx.cs" Inherits="ALSAREL.Site.Hubs.chatWindow" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>即时消息</title>
    <style type="text/css">
        .sender { text-align: left; margin: 4px; } .receiver { text-align: right; margin: 4px; }
        .sender span, .receiver span { display: inline-block; }
    </style>
    <script type="text/javascript" src="<%= ResolveUrl("~/signalr/hubs") %>"></script>
</head>
<body>
    <form id="form1" runat="server">
        <ext:Hidden ID="hdUserId" runat="server" />
        <ext:Hidden ID="hdUserName" runat="server" />
        <ext:Hidden ID="hdToUserId" runat="server" />
        <ext:Hidden ID="hdToUserName" runat="server" />
        <ext:Panel ID="panelReceive" runat="server" BodyStyle="height:300px;overflow:auto">
            <div id="divMessage" runat="server"></div>
        </ext:Panel>
        <ext:Toolbar ID="tbSend" runat="server">
            <ext:ToolbarFill ID="ToolbarFill1" runat="server" />
            <ext:Button ID="btnHistory" runat="server" Text="消息记录" Handler="openHistory()" />
        </ext:Toolbar>
        <ext:HtmlEditor ID="htmlSend" runat="server" />
        <ext:Button ID="btnSend" runat="server" Text="发送" Handler="sendMessage()" />
        <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.close()" />
    </form>
    <script type="text/javascript">
        function val(id) { return document.getElementById(id).value; }
        function esc(s) { var d = document.createElement('div'); d.textContent = s; return d.innerHTML; }
        function scrollBottom() { var p = document.getElementById('panelReceive'); if (p) { p.scrollTop = p.scrollHeight; } }
        function openHistory() {
            window.open('chatHistory.aspx?ToUserId=' + encodeURIComponent(val('hdToUserId')) + '&ToUserName=' + encodeURIComponent(val('hdToUserName')));
        }
        var chat = $.connection.chatHub;
        // 收到消息（内容已在服务器端编码）：对方的靠左，本人的靠右
        chat.client.receivePrivateMessage = function (fromUserId, fromUserName, content, time) {
            var mine = fromUserId == val('hdUserId');
            document.getElementById('divMessage').insertAdjacentHTML('beforeend', '<div class="' + (mine ? 'receiver' : 'sender') + '"><div><span>'
                + esc(fromUserName + ' ' + time) + '</span></div><div><div class="' + (mine ? 'right' : 'left') + '_triangle"></div><span>' + content + '</span></div></div>');
            scrollBottom();
        };
        $.connection.hub.qs = { connectionType: 'Chat', toUserId: val('hdToUserId') };
        $.connection.hub.start();
        function sendMessage() {
            var editor = document.getElementById('htmlSend').querySelector('textarea') || document.getElementById('htmlSend');
            if (!editor.value) { return; }
            chat.server.sendPrivateMessage(val('hdToUserId'), editor.value).done(function () { editor.value = ''; });
        }
    </script>
</body>
</html>
