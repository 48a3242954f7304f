<%@ Page Language="C#" AutoEventWireup="true" CodeFile="LubricationRecords.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.LubricationRecords" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>润滑记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnSelectedPointID" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备（点击设备）"
            Listeners-ItemClick-Handler="if (record.data.TYPE == 'DEVICE') { setField('hdnDeviceID', record.data.id); setField('hdnSelectedPointID', ''); Ext.net.directEvent('sreLubricationPoint', 'Read'); }" />
        <ext:GridPanel ID="gpnLubricationPoint" runat="server" Title="润滑点（到期提醒：1 为到期；点击行查看记录）">
            <ext:Store ID="sreLubricationPoint" runat="server" OnReadData="LoadLubricationPoint" />
            <ext:Column runat="server" DataIndex="POINT_NO" Text="编号" />
            <ext:Column runat="server" DataIndex="POSITION" Text="部位" />
            <ext:Column runat="server" DataIndex="STANDARD_OIL_NAME" Text="标准油品" />
            <ext:Column runat="server" DataIndex="RECENT_ADD_TIME" Text="最近加油" />
            <ext:Column runat="server" DataIndex="NEXT_ADD_TIME" Text="下次加油" />
            <ext:Column runat="server" DataIndex="ADD_ALERT" Text="加油提醒" />
            <ext:Column runat="server" DataIndex="RECENT_CHANGE_TIME" Text="最近换油" />
            <ext:Column runat="server" DataIndex="NEXT_CHANGE_TIME" Text="下次换油" />
            <ext:Column runat="server" DataIndex="CHANGE_ALERT" Text="换油提醒" />
        </ext:GridPanel>
        <ext:DateField ID="dfdStart" runat="server" FieldLabel="从" />
        <ext:DateField ID="dfdEnd" runat="server" FieldLabel="到" />
        <ext:ComboBox ID="cbxOperateType" runat="server" FieldLabel="操作">
            <ext:ListItem runat="server" Text="全部" Value="0" />
            <ext:ListItem runat="server" Text="加油" Value="1" />
            <ext:ListItem runat="server" Text="换油" Value="2" />
        </ext:ComboBox>
        <ext:Button ID="btnQuery" runat="server" Text="查询" Handler="Ext.net.directEvent('sreRecord', 'Read')" />
        <ext:GridPanel ID="gpnlRecord" runat="server" Title="润滑记录（点击行选中）">
            <ext:Store ID="sreRecord" runat="server" OnReadData="LoadLubricationRecord" AutoLoad="false">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="OPERATE_TYPE" Text="操作（1 加油 2 换油）" />
            <ext:Column runat="server" DataIndex="LUBRICATE_DATE" Text="润滑时间" />
            <ext:Column runat="server" DataIndex="ACTUAL_OIL_NAME" Text="油品" />
            <ext:Column runat="server" DataIndex="ACTUAL_AMOUNT" Text="用量" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:600px;border:0;display:none"></iframe>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var f = document.forms[0], e = f.elements[id]; if (!e) { e = document.createElement('input'); e.type = 'hidden'; e.name = id; f.appendChild(e); } e.value = v == null ? '' : v; }
        function selected() { return [].map.call(document.querySelectorAll('#gpnlRecord tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('tr[data-record]'); if (!tr) return;
            if (tr.closest('#gpnLubricationPoint')) { setField('hdnSelectedPointID', JSON.parse(tr.dataset.record).P_ID); Ext.net.directEvent('sreRecord', 'Read'); }
            else { tr.classList.toggle('x-selected'); setField('gpnlRecord_selected', selected().map(function (r) { return r.P_ID; }).join(',')); }
        });
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; Ext.net.directEvent('sreRecord', 'Read'); Ext.net.directEvent('sreLubricationPoint', 'Read'); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
        function doAdd() { if (!field('hdnSelectedPointID')) { alert('请选择润滑点'); return; } popup('LubricationRecordEdit.aspx?PointID=' + encodeURIComponent(field('hdnSelectedPointID'))); }
        function doEdit() { var r = selected(); if (r.length != 1) { alert('请选择一条记录'); return; } popup('LubricationRecordEdit.aspx?PointID=' + encodeURIComponent(r[0].POINT_ID) + '&PID=' + encodeURIComponent(r[0].P_ID)); }
        function doDelete() { if (selected().length && confirm('确定删除选中的记录？')) App.direct.Delete(); }
    </script>
</body>
</html>
