<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DefaultTree.aspx.cs" Inherits="ALSAREL.Site.Frame.DefaultTree" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>ALSAREL</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnUserId" runat="server" />
        <ext:Hidden ID="hdnUserName" runat="server" />
        <ext:Hidden ID="hdnUserAccount" runat="server" />
        <ext:Hidden ID="hdnToUserId" runat="server" />
        <ext:Hidden ID="hdnToUserName" runat="server" />
        <ext:Hidden ID="hdnMessageId" runat="server" />
        <ext:Panel ID="panelTop" runat="server">
            <ext:Label ID="lblDate" runat="server" />
            <ext:Toolbar ID="Toolbar1" runat="server">
                <ext:ToolbarTextItem ID="ttiUserOnline" runat="server" />
                <ext:Button ID="ttiUserOnlineTask" runat="server" Handler="App.direct.RefleshUserTasks();openUrl('个人任务','~/SiteManagement/PersonalizedManagement/PersonalTask.aspx?ID=OFF_TASK')" />
                <ext:ToolbarFill ID="ToolbarFill1" runat="server" />
                <ext:ToolbarSeparator ID="ToolbarSeparator3" runat="server" />
                <ext:ImageButton ID="btnChangePassword" runat="server" Text="修改密码" Handler="showPassword()" />
                <ext:ToolbarSeparator ID="ToolbarSeparator5" runat="server" />
                <ext:ImageButton ID="BtnSafeExit" runat="server" Text="安全退出" Handler="App.direct.btnLogout_Click()" />
            </ext:Toolbar>
        </ext:Panel>
        <ext:Panel ID="pnlLeft" runat="server" Title="菜单" />
        <ext:TabPanel ID="tplCenter" runat="server">
            <ext:Panel ID="Panel1" runat="server" Title="首页">
                <h3 id="mainTitle">首页</h3>
                <iframe id="mainFrame" name="mainFrame" src="Portal.aspx" style="width:100%;height:600px;border:0"></iframe>
            </ext:Panel>
            <ext:TabCloseMenu ID="TabCloseMenu1" runat="server" />
        </ext:TabPanel>
        <ext:Panel ID="panelUser" runat="server" Title="同事">
            <ext:TreePanel ID="tpUser" runat="server" RootVisible="false" />
        </ext:Panel>
        <ext:Window ID="FlowMessageWin" runat="server" Title="流程消息" Hidden="true">
            <ext:DisplayField ID="FlowMessage" runat="server" />
        </ext:Window>
        <ext:Window ID="winPassword" runat="server" Title="修改密码" Hidden="true">
            <ext:FormPanel ID="panelUserInfo" runat="server">
                <ext:TextField ID="tfUserAccount" runat="server" FieldLabel="账号" ReadOnly="true" />
                <ext:TextField ID="tfUserName" runat="server" FieldLabel="姓名" ReadOnly="true" />
                <ext:TextField ID="tfCurrentPassword" runat="server" FieldLabel="原密码" InputType="Password" />
                <ext:TextField ID="tfNewPassword" runat="server" FieldLabel="新密码" InputType="Password" />
                <ext:TextField ID="tfCNewPassword" runat="server" FieldLabel="确认新密码" InputType="Password" />
                <input type="hidden" id="OLD_PASSWORD" name="OLD_PASSWORD" />
                <input type="hidden" id="NEW_PASSWORD" name="NEW_PASSWORD" />
                <ext:Button ID="btnSavePassword" runat="server" Text="保存" OnDirectClick="btnSavePassword_DirectClick"
                    Handler="if(document.getElementById('tfNewPassword_input').value!=document.getElementById('tfCNewPassword_input').value){alert('两次输入的新密码不一致');return;}document.getElementById('OLD_PASSWORD').value=document.getElementById('tfCurrentPassword_input').value;document.getElementById('NEW_PASSWORD').value=document.getElementById('tfNewPassword_input').value" />
                <ext:Button ID="btnClosePassword" runat="server" Text="关闭" Handler="document.getElementById('winPassword').style.display='none'" />
                <ext:StatusBar ID="PasswordStatusBar" runat="server" Hidden="true" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script type="text/javascript" src="<%= ResolveUrl("~/signalr/hubs") %>"></script>
    <script type="text/javascript" src="<%= ResolveUrl("~/Hubs/MessageAlert.js") %>"></script>
    <script>
        // 打开菜单页面：~/x 转为站点相对地址，在中间的框架中打开
        function openUrl(name, url, type) {
            if (!url) return;
            document.getElementById('mainFrame').src = url.replace(/^~\//, '../');
            document.getElementById('mainTitle').textContent = name;
        }
        function onTreeItemClick(record) {
            var d = record.data, url = d.href;
            openUrl(d.text, url + (url.indexOf('?') < 0 ? '?' : '&') + 'ID=' + d.id, d.NAVIGATE_TYPE);
            writeVisit(d);
        }
        function btnMenuClickNew(id, name) { if (App.direct.BuildLeftMenu) App.direct.BuildLeftMenu(id, name); }
        function onQuickMenuClick(id, url, name) { openUrl(name, url + (url.indexOf('?') < 0 ? '?' : '&') + 'ID=' + id, 0); }
        // 双击同事：打开与其聊天的窗口
        function UserDblClick(record) {
            document.getElementById('hdnToUserId').value = record.data.id; document.getElementById('hdnToUserName').value = record.data.text;
            if (record.data.TYP == 'USER') window.open('../Hubs/chatWindow.aspx?ID=' + encodeURIComponent(record.data.id) + '&NAME=' + encodeURIComponent(record.data.text), 'chat' + record.data.id, 'width=560,height=520');
        }
        function showPassword() { document.getElementById('winPassword').style.display = ''; }
    </script>
    <script>function writeVisit(d) {  }</script>
</body>
</html>
