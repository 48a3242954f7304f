<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Calendar.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.WorkCalendar.Calendar" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工作日历</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Toolbar ID="tbMonth" runat="server">
            <ext:Button ID="lastMonth" runat="server" Text="上月" Handler="moveMonth(-1)" />
            <ext:DateField ID="dfMonth" runat="server" FieldLabel="月份" />
            <ext:Button ID="nextMonth" runat="server" Text="下月" Handler="moveMonth(1)" />
            <ext:Button ID="btnAutoCal" runat="server" Text="自动安排" OnDirectClick="btnAutoCal_Event" />
            <ext:Button ID="btnThird" runat="server" Text="刷新" Handler="App.direct.changeDate(document.getElementById('dfMonth_input').value)" />
            <ext:ToolbarTextItem ID="ttiWordDays" runat="server" />
            <ext:ToolbarTextItem ID="ttiRestDays" runat="server" />
        </ext:Toolbar>
        <ext:GridPanel ID="gpList" runat="server" Title="工作日历">
            <ext:Store ID="StoreAll" runat="server">
                <ext:Model ID="Model1" runat="server" />
            </ext:Store>
            <ext:CellSelectionModel ID="CellSelectionModel1" runat="server" />
            <ext:DirectEvent runat="server" Name="CellClick" OnEvent="Cell_Click" />
        </ext:GridPanel>
        <ext:Window ID="WinEdit" runat="server" Title="日期安排" Hidden="true">
            <ext:TextField ID="txtDate" runat="server" FieldLabel="日期" ReadOnly="true" />
            <ext:ComboBox ID="cbxFlag" runat="server" FieldLabel="安排">
                <ext:ListItem runat="server" Text="正常上班" Value="0" />
                <ext:ListItem runat="server" Text="公休日" Value="1" />
                <ext:ListItem runat="server" Text="法定假日" Value="2" />
            </ext:ComboBox>
            <ext:TextField ID="txtRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSaveDay" runat="server" Text="保存" OnDirectClick="btnSave_Event" />
        </ext:Window>
    </form>
    <script>
        // 月份切换：改日期后由服务端重建表格
        function moveMonth(n) { var f = document.getElementById('dfMonth_input'); var d = new Date((f.value || new Date().toISOString().substr(0, 10)) + 'T00:00:00'); d.setDate(1); d.setMonth(d.getMonth() + n); f.value = d.getFullYear() + '-' + ('0' + (d.getMonth() + 1)).slice(-2) + '-01'; App.direct.changeDate(f.value); }
        // 点击日期单元格：提交单元格内容，打开安排窗口
        document.addEventListener('click', function (e) {
            var td = e.target.closest && e.target.closest('#gpList td'); if (!td || !td.textContent.trim()) return;
            var f = document.forms[0], h = f.elements['gpList_cell'] || f.appendChild(Object.assign(document.createElement('input'), { type: 'hidden', name: 'gpList_cell' }));
            h.value = JSON.stringify({ Value: td.textContent.trim() }); Ext.net.directEvent('gpList', 'CellClick');
        });
        function changeWeekend(v) { return v; }
        function changeWorkday(v) { return v; }
    </script>
</body>
</html>
