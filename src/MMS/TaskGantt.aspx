<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TaskGantt.aspx.cs" Inherits="ALSAREL.Site.MMS.TaskGantt" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>排产下达</title></head>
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
