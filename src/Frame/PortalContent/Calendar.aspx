<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Calendar.aspx.cs" Inherits="ALSAREL.Site.Frame.PortalContent.Calendar" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>我的日程</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Store ID="MyData" runat="server" OnReadData="MyData_Refresh" />
        <input type="date" id="newDate" />
        <ext:Button ID="btnNew" runat="server" Text="新建日程" Handler="Ext.net.directEvent('CalendarPanel1','DayClick',{date:(document.getElementById('newDate').value||new Date().toISOString().substring(0,10))})" />
        <ext:CalendarPanel ID="CalendarPanel1" runat="server" Title="日程（点击日程修改）">
            <ext:DirectEvent runat="server" Name="DayClick" OnEvent="dayclick">
                <ext:Parameter runat="server" Name="date" Value="date" Mode="Raw" />
            </ext:DirectEvent>
            <ext:DirectEvent runat="server" Name="RangeSelect" OnEvent="rangeSelect">
                <ext:Parameter runat="server" Name="dates" Value="dates" Mode="Raw" />
            </ext:DirectEvent>
            <ext:DirectEvent runat="server" Name="EventClick" OnEvent="editEvents" />
            <ext:DirectEvent runat="server" Name="EventMove" OnEvent="MoveEvents" />
        </ext:CalendarPanel>
        <ext:Window ID="winContent" runat="server" Title="日程" Hidden="true">
            <ext:FormPanel ID="fpnlContent" runat="server">
                <ext:TextField ID="txtTitle" runat="server" FieldLabel="标题" AllowBlank="false" />
                <ext:ComboBox ID="selColor" runat="server" FieldLabel="紧急程度" DisplayField="NAME" ValueField="ID">
                    <ext:Store ID="Store1" runat="server" OnReadData="Store1_ReadData">
                        <ext:Model ID="Model1" runat="server" />
                        <ext:ModelField runat="server" Name="COLOR" />
                        <ext:ModelField runat="server" Name="NAME" />
                        <ext:ModelField runat="server" Name="ID" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:DateField ID="startdate" runat="server" FieldLabel="开始日期" Format="yyyy-MM-dd" />
                <ext:TimeField ID="tfStart" runat="server" FieldLabel="开始时间" />
                <ext:DateField ID="enddate" runat="server" FieldLabel="结束日期" Format="yyyy-MM-dd" />
                <ext:TimeField ID="tfEnd" runat="server" FieldLabel="结束时间" />
                <ext:Checkbox ID="cbxAllDay" runat="server" BoxLabel="全天" Checked="true">
                    <ext:DirectEvent runat="server" Name="Change" OnEvent="cbxAllDay_Event" />
                </ext:Checkbox>
                <ext:TextArea ID="txtRemark" runat="server" FieldLabel="内容" />
                <ext:Hidden ID="hdnId" runat="server" />
                <ext:Hidden ID="hdnPID" runat="server" />
                <ext:Button ID="btnSaveEvent" runat="server" Text="保存" OnDirectClick="AddEvent" Handler="fillJson()" />
                <ext:Button ID="btnDeleteEvent" runat="server" Text="删除" OnDirectClick="DeleteEvent" Handler="fillJson()" />
                <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="document.getElementById('winContent').style.display='none'" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function v(id) { var e = document.getElementById(id + '_input') || document.getElementById(id); return e ? e.value : ''; }
        // 日程表单转为 WELVALIA_USER_CALENDAR 的 JSON
        function fillJson() {
            document.getElementById('hdnJson').value = JSON.stringify({ P_ID: v('hdnPID'), TITLE: v('txtTitle'), START_DATE: v('startdate'), END_DATE: v('enddate'), COLOR_ID: v('selColor') || null, REMARK: v('txtRemark') });
            setTimeout(function () { Ext.net.directEvent('MyData', 'Read'); }, 800);
        }
        // 点击日程（日期时间以空格分隔）：按 编号、标题、开始、结束、内容、紧急程度、全天(1/0)、主键 的顺序修改
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('.x-calendar-events tr[data-record]'); if (!tr) return;
            var r = JSON.parse(tr.dataset.record);
            Ext.net.directEvent('CalendarPanel1', 'EventClick', { id: r.EventId, title: r.Title, start: (r.StartDate || '').replace('T', ' '), end: (r.EndDate || '').replace('T', ' '), notes: r.Notes || '', color: r.CalendarId || '', allDay: r.IsAllDay ? 1 : 0, pid: r.Url });
        });
        window.addEventListener('load', function () { Ext.net.directEvent('MyData', 'Read'); Ext.net.directEvent('Store1', 'Read'); });
    </script>
</body>
</html>
