<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="chatHistoryUser.aspx.cs" Inherits="ALSAREL.Site.Hubs.chatHistoryUser" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>消息记录</title>
    <style type="text/css">.sender { color: #1a6b1a; } .receiver { color: #1a3f8b; } .divHistory { margin: 4px 0; }</style>
</head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" name="MSG_DATE" />
        <input type="hidden" name="MSG_CONTENT" />
        <ext:Toolbar ID="tbHistory" runat="server">
            <ext:DateField ID="dfMsg" runat="server" FieldLabel="日期">
                <ext:DirectEvent runat="server" Name="Change" OnEvent="dfMsg_DirectChange" />
            </ext:DateField>
            <ext:Button ID="btnPreviousDate" runat="server" Text="前一天" Handler="shiftDate('btnPreviousDate');return;" OnDirectClick="btnPreviousDate_DirectClick" />
            <ext:Button ID="btnNextDate" runat="server" Text="后一天" Handler="shiftDate('btnNextDate');return;" OnDirectClick="btnNextDate_DirectClick" />
            <ext:TextField ID="tfMsg" runat="server" FieldLabel="内容" />
            <ext:Button ID="btnSearch" runat="server" Text="查找" Handler="sync()" OnDirectClick="btnSearch_DirectClick" />
        </ext:Toolbar>
        <ext:Panel ID="panelMsg" runat="server" />
    </form>
    <script type="text/javascript">
        // 日期、关键词按页面读取的名称 MSG_DATE、MSG_CONTENT 随请求提交
        function sync() {
            document.getElementsByName('MSG_DATE')[0].value = document.getElementById('dfMsg_input').value;
            document.getElementsByName('MSG_CONTENT')[0].value = document.getElementById('tfMsg_input').value;
        }
        function shiftDate(button) {
            sync();
            Ext.net.directEvent(button, 'Click').then(function () { sync(); Ext.net.directEvent('dfMsg', 'Change'); });
        }
        document.addEventListener('change', function (e) {
            if (e.target.id == 'dfMsg_input') { sync(); Ext.net.directEvent('dfMsg', 'Change'); }
        }, true);
        // 打开时显示日期框中的当天记录
        sync();
        Ext.net.directEvent('dfMsg', 'Change');
    </script>
</body>
</html>
