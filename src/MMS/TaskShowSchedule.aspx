<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TaskShowSchedule.aspx.cs" Inherits="ALSAREL.Site.MMS.TaskShowSchedule" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>排产（选定任务）</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <textarea id="ta" runat="server" style="display:none"></textarea>
        <button type="button" onclick="reloadGantt()">刷新</button>
        <button type="button" onclick="sendInstruction()">下达指令</button>
        <div id="gantt"></div>
    </form>
    <script src="mms.js"></script>
    <script>showGantt(<%= Newtonsoft.Json.JsonConvert.SerializeObject(jsonResult) %>);</script>
</body>
</html>
