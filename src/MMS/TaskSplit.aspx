<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TaskSplit.aspx.cs" Inherits="ALSAREL.Site.MMS.TaskSplit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucChooseMaterial.ascx" TagName="wucChooseMaterial" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>任务拆分</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Viewport ID="vpTaskSplit" runat="server">
            <ext:TreePanel ID="tpnlTask" runat="server" Title="待下达任务（勾选）">
                <ext:Button ID="btnAdd" runat="server" Text="新增" Handler="show('winAddTask')" />
                <ext:Button ID="btnDeleteTask" runat="server" Text="删除" Handler="treeAction('tpnlTask','btnDeleteTask_Click',both)" />
                <ext:Button ID="btnMergeTask" runat="server" Text="合并" Handler="selectFirstChecked('tpnlTask');treeAction('tpnlTask','btnMergeTask_Click',both)" />
                <ext:Button ID="Button1" runat="server" Text="拆分" Handler="splitTask()" />
                <ext:Button ID="btnPurchase" runat="server" Text="采购情况" Handler="purchase('tpnlTask')" />
                <ext:Button ID="Button3" runat="server" Text="排产" Handler="schedule()" />
                <ext:Button ID="Button4" runat="server" Text="刷新" Handler="refreshTrees({tpnlTask:'RefreshMenu'})" />
            </ext:TreePanel>
            <ext:TreePanel ID="tpnlTaskSchedule" runat="server" Title="已下达任务">
                <ext:Button ID="Button8" runat="server" Text="刷新" Handler="refreshTrees({tpnlTaskSchedule:'RefreshMenuSchedule'})" />
                <ext:Button ID="Button9" runat="server" Text="撤销下达" Handler="treeAction('tpnlTaskSchedule','UnAcceptTask',both)" />
                <ext:Button ID="Button5" runat="server" Text="排产查看" Handler="popup('TaskShowGantt.aspx')" />
                <ext:Button ID="Button10" runat="server" Text="采购情况" Handler="purchase('tpnlTaskSchedule')" />
            </ext:TreePanel>
        </ext:Viewport>
        <ext:Window ID="winAddTask" runat="server" Title="新增任务" Hidden="true">
            <ext:FormPanel ID="fpnlAddTask" runat="server">
                <uc:wucChooseMaterial ID="wucMaterial" runat="server" />
                <ext:NumberField ID="tfdNum" runat="server" FieldLabel="数量" />
                <ext:ComboBox ID="cbxSection" runat="server" FieldLabel="工段" DisplayField="SECTION_NAME" ValueField="SECTION_ID">
                    <ext:Store ID="sreSection" runat="server">
                        <ext:ModelField runat="server" Name="SECTION_ID" />
                        <ext:ModelField runat="server" Name="SECTION_NAME" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:TextArea ID="tfdRemark" runat="server" FieldLabel="备注" />
            </ext:FormPanel>
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.btnAddTask_Click().then(function(){refreshTrees(both);})" />
            <ext:Button ID="btnCancel" runat="server" Text="取消" Handler="hide('winAddTask')" />
        </ext:Window>
        <ext:Window ID="winSplitTask" runat="server" Title="拆分任务" Hidden="true">
            <ext:FormPanel ID="fpnlSplitTask" runat="server">
                <ext:NumberField ID="nfdSplitNum" runat="server" FieldLabel="每个任务的数量" />
            </ext:FormPanel>
            <ext:Button ID="btnSplitTask" runat="server" Text="拆分" Handler="App.direct.btnSplitTask_Click(window.splitId).then(function(){refreshTrees(both);})" />
            <ext:Button ID="Button2" runat="server" Text="取消" Handler="hide('winSplitTask')" />
        </ext:Window>
        <iframe id="popup" style="width:100%;height:500px;border:0;display:none"></iframe>
    </form>
    <script src="mms.js"></script>
    <script>
        var both = { tpnlTask: 'RefreshMenu', tpnlTaskSchedule: 'RefreshMenuSchedule' };
        function show(id) { document.getElementById(id).style.display = ''; }
        function hide(id) { document.getElementById(id).style.display = 'none'; }
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
        function checkedRecords(treeId) { return [].map.call(document.querySelectorAll('#' + treeId + ' input[type=checkbox]:checked'), function (c) { return JSON.parse(c.parentNode.dataset.record); }); }
        function splitTask() { var r = checkedRecords('tpnlTask'); if (r.length != 1) { alert('请勾选一个任务'); return; } window.splitId = r[0].ORDER_ID; show('winSplitTask'); }
        function schedule() { var ids = checkedIds('tpnlTask'); if (!ids) { alert('请勾选任务'); return; } popup('TaskSchedule.aspx?ORDERIDS=' + encodeURIComponent(ids)); }
        function purchase(treeId) { var r = checkedRecords(treeId); if (!r.length) { alert('请勾选任务'); return; } popup('TaskPurchase.aspx?ORDERS=' + encodeURIComponent(r.map(function (x) { return x.BATCH_CODE; }).join(','))); }
    </script>
</body>
</html>
