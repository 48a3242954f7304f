<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SetAlertProcess.aspx.cs" Inherits="ALSAREL.Site.WIS.SetAlertProcess" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>异常处理流程</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="PersonNum" runat="server" />
        <ext:Panel ID="Panel" runat="server">
            <ext:TextField ID="alert_name" runat="server" FieldLabel="异常名称" ReadOnly="true" />
            <ext:Button ID="BtnConfirm" runat="server" Text="增加处理人" Handler="addRow({})" />
        </ext:Panel>
        <div id="top" runat="server"></div>
        <ext:Panel ID="Panel2" runat="server">
            <ext:Button ID="Button1" runat="server" Text="保存" OnDirectClick="BtnSave_Click" />
            <ext:Button ID="Button2" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:Panel>
    </form>
    <script>
        // 每个处理人一行：姓名、工号、通知内容、允许处理时间（天、小时、分钟）
        function addRow(r) {
            var top = document.getElementById('top'), i = top.children.length + 1, t = +(r.permission_time || 0);
            var f = function (n, v, w) { return '<input name="' + n + '_' + i + '" value="' + String(v == null ? '' : v).replace(/"/g, '&quot;') + '" size="' + (w || 8) + '" />'; };
            var d = document.createElement('div');
            d.innerHTML = '第' + i + '处理人 ' + f('inputName', r.flow_username) + ' 工号 ' + f('inputUserNum', r.flow_userid) + '<input type="hidden" name="flowID_' + i + '" value="' + (r.flow_id || '') + '" />'
                + ' 通知内容 ' + f('textMessage', r.flow_msg, 30) + ' 时限 ' + f('inputDay', r.flow_id ? Math.floor(t / 1440) : '', 2) + '天' + f('inputHour', r.flow_id ? Math.floor(t % 1440 / 60) : '', 2) + '小时'
                + f('inputMinute', r.flow_id ? t % 60 : '', 2) + '分钟';
            top.appendChild(d);
            document.getElementById('PersonNum').value = i;
        }
        App.direct.transferDtToJson().then(function (json) { JSON.parse(json).forEach(function (r) { if (r.flow_id) addRow(r); }); if (!document.getElementById('top').children.length) addRow({}); });
    </script>
</body>
</html>
