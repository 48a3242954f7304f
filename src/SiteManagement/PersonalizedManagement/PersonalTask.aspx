<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PersonalTask.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.PersonalizedManagement.PersonalTask" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>个人任务</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:GridPanel ID="gpnlTask" runat="server" Title="待办任务">
            <ext:Button ID="btnRefresh" runat="server" Text="刷新" Handler="readTasks()" />
            <ext:Button ID="btnOpen" runat="server" Text="办理" Handler="var r=selectedOne('gpnlTask','请选择一条待办任务');if(r)openTask(r)" />
            <ext:Store ID="sreTask" runat="server" OnReadData="sreTask_ReadData">
                <ext:ModelField runat="server" Name="TaskID" />
                <ext:ModelField runat="server" Name="ProcessInstanceID" />
                <ext:ModelField runat="server" Name="ProcessName" />
                <ext:ModelField runat="server" Name="ActivityGUID" />
                <ext:ModelField runat="server" Name="ActivityName" />
                <ext:ModelField runat="server" Name="AppName" />
                <ext:ModelField runat="server" Name="RecordGUID" />
                <ext:ModelField runat="server" Name="TACreatedDateTime" />
                <ext:ModelField runat="server" Name="FormUrl" />
                <ext:ModelField runat="server" Name="RunByPage" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ProcessName" Text="流程" />
            <ext:Column runat="server" DataIndex="ActivityName" Text="步骤" />
            <ext:Column runat="server" DataIndex="AppName" Text="业务记录" />
            <ext:Column runat="server" DataIndex="TACreatedDateTime" Text="到达时间" />
        </ext:GridPanel>
        <div id="task" style="display:none">
            <b id="taskTitle"></b>
            <button type="button" id="btnRun" onclick="runTask(false)">提交下一步</button>
            <button type="button" id="btnSendBack" onclick="runTask(true)">退回上一步</button>
            <button type="button" onclick="closeTask()">关闭</button>
            <iframe id="taskForm" style="width:100%;height:600px;border:0"></iframe>
        </div>
    </form>
    <script src="../../MKM/mkm.js"></script>
    <script>
        document.addEventListener('dblclick', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) openTask(JSON.parse(tr.dataset.record)); });
        function readTasks() { return readStore('sreTask'); }
        var current = null;
        // 打开任务：步骤的表单（带流程实例与步骤），没有表单的步骤显示其业务记录与流程
        function openTask(r) {
            current = r;
            document.getElementById('taskTitle').textContent = r.ProcessName + ' / ' + r.ActivityName + ' / ' + (r.AppName || r.RecordGUID);
            document.getElementById('taskForm').src = r.FormUrl
                ? '../../' + r.FormUrl + '?ProcessInstanceID=' + r.ProcessInstanceID + '&ActivityGUID=' + r.ActivityGUID
                : '../../MKM/ProcessView.ashx?ProcessInstanceID=' + r.ProcessInstanceID;
            // 由业务页面自己运行的步骤（料单确认表单、生产与订单主流程的模块页面）在那里提交或退回
            document.getElementById('btnRun').style.display = document.getElementById('btnSendBack').style.display = r.RunByPage ? 'none' : '';
            document.getElementById('task').style.display = '';
        }
        function closeTask() { current = null; document.getElementById('task').style.display = 'none'; document.getElementById('taskForm').src = 'about:blank'; readTasks(); }
        function runTask(sendBack) {
            if (!current || !confirm(sendBack ? '确定退回上一步？' : '确定提交到下一步？')) return;
            App.direct.RunTask(current.TaskID, sendBack).then(function (msg) { if (msg) { alert(msg); } else { closeTask(); } });
        }
        App.topWindow = { close: closeTask };
    </script>
</body>
</html>
