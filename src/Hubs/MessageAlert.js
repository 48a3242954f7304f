// 框架页接收消息提醒（Hubs/MessageAlert）：以 connectionType=Login 连接 ChatHub
(function () {
    var hub = $.connection.chatHub;
    function show(title, content, url) {
        var box = document.getElementById('ext-msg');
        if (!box) { return; }
        var d = document.createElement('div');
        d.className = 'x-msg-notify';
        d.innerHTML = '<b></b> ' + content + (url ? ' <a target="_blank"></a>' : '');
        d.querySelector('b').textContent = title;
        if (url) { d.querySelector('a').href = url; d.querySelector('a').textContent = url; }
        box.appendChild(d);
    }
    hub.client.remindUserMessageAlert = function (title, content) { show(title, content); };
    hub.client.remindUserMessageNotify = function (title, content, url) { show(title, content, url); };
    $.connection.hub.qs = { connectionType: 'Login' };
    $.connection.hub.start();
})();
