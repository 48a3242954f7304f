<%@ Page Language="C#" AutoEventWireup="true" CodeFile="LubricationPoints.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.LubricationPoints" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>润滑点</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button ID="btnMajorItems" runat="server" Text="专业" Handler="App.direct.MajorItems({})" />
        <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备（点击设备）"
            Listeners-ItemClick-Handler="if (record.data.TYPE == 'DEVICE') { setField('hdnDeviceID', record.data.id); Ext.net.directEvent('sreLubricationPoint', 'Read'); }" />
        <ext:GridPanel ID="gpnLubricationPoint" runat="server" Title="润滑点（点击行选中）">
            <ext:Store ID="sreLubricationPoint" runat="server" OnReadData="LoadLubricationPoint">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="SEQ_NO" Text="顺序" />
            <ext:Column runat="server" DataIndex="POINT_NO" Text="编号" />
            <ext:Column runat="server" DataIndex="POSITION" Text="部位" />
            <ext:Column runat="server" DataIndex="LUBRICATION_TYPE_DSCR" Text="润滑类型" />
            <ext:Column runat="server" DataIndex="LUBRICATION_WAY_DSCR" Text="润滑方式" />
            <ext:Column runat="server" DataIndex="STANDARD_OIL_NAME" Text="标准油品" />
            <ext:Column runat="server" DataIndex="ADD_CYCLE" Text="加油周期（小时）" />
            <ext:Column runat="server" DataIndex="CHANGE_CYCLE" Text="换油周期（小时）" />
            <ext:Column runat="server" DataIndex="MANAGE_PERSON_NAME" Text="负责人" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:560px;border:0;display:none"></iframe>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var f = document.forms[0], e = f.elements[id]; if (!e) { e = document.createElement('input'); e.type = 'hidden'; e.name = id; f.appendChild(e); } e.value = v == null ? '' : v; }
        function selected() { return [].map.call(document.querySelectorAll('#gpnLubricationPoint tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('#gpnLubricationPoint tr[data-record]'); if (tr) { tr.classList.toggle('x-selected'); setField('gpnLubricationPoint_selected', selected().map(function (r) { return r.P_ID; }).join(',')); } });
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; Ext.net.directEvent('sreLubricationPoint', 'Read'); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
        function doAdd() { if (!field('hdnDeviceID')) { alert('请选择设备'); return; } popup('LubricationPointEdit.aspx?DeviceID=' + encodeURIComponent(field('hdnDeviceID'))); }
        function doEdit() { var r = selected(); if (r.length != 1) { alert('请选择一个润滑点'); return; } popup('LubricationPointEdit.aspx?DeviceID=' + encodeURIComponent(field('hdnDeviceID')) + '&PID=' + encodeURIComponent(r[0].P_ID)); }
        function doDelete() { if (selected().length && confirm('确定删除选中的润滑点？')) App.direct.Delete(); }
    </script>
</body>
</html>
