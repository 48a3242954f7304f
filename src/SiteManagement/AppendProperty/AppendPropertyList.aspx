<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AppendPropertyList.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.AppendProperty.AppendPropertyList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>附加属性列表</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdFuncID" runat="server" />
        <ext:Toolbar ID="tbProperty" runat="server">
            <ext:Button ID="btnAdd" runat="server" Text="新增" Handler="popup('AppendPropertyEdit.aspx?FUNC_ID=' + encodeURIComponent(funcId()))" />
            <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="var r = selectedRecords(); if (r.length == 1) popup('AppendPropertyEdit.aspx?ID=' + encodeURIComponent(r[0].PROPERTY_ID)); else alert('请选择一个属性');" />
            <ext:Button ID="btnDelete" runat="server" Text="删除" Handler="var r = selectedRecords(); if (r.length > 0 && confirm('确定删除所选属性？')) App.direct.DeletePropertys(JSON.stringify(r));" />
            <ext:Button ID="btnEnable" runat="server" Text="启用/停用" Handler="selectedRecords().forEach(function (r) { App.direct.EnableChange(r.PROPERTY_ID, r.ENABLE != 1).then(readProperties); });" />
            <ext:Button ID="btnUp" runat="server" Text="上移" Handler="move(-1)" />
            <ext:Button ID="btnDown" runat="server" Text="下移" Handler="move(1)" />
        </ext:Toolbar>
        <ext:GridPanel ID="PropertyManageGrid" runat="server" Title="附加属性">
            <ext:Store ID="PropertyStoreHeadColumn" runat="server" OnReadData="PropertyStoreHeadColumn_ReadData">
                <ext:ModelField runat="server" Name="PROPERTY_ID" />
                <ext:ModelField runat="server" Name="PROPERTY_NAME" />
                <ext:ModelField runat="server" Name="CONTROL_TYPE_NAME" />
                <ext:ModelField runat="server" Name="PROPERTY_CONTROL_VALITADOR" />
                <ext:ModelField runat="server" Name="PROPERTY_CONTROL_DATASOURCE" />
                <ext:ModelField runat="server" Name="ENABLE" />
                <ext:ModelField runat="server" Name="ENABLE_NAME" />
                <ext:ModelField runat="server" Name="SEQ" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="SEQ" Text="顺序" />
            <ext:Column runat="server" DataIndex="PROPERTY_ID" Text="属性ID" />
            <ext:Column runat="server" DataIndex="PROPERTY_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="CONTROL_TYPE_NAME" Text="控件" />
            <ext:Column runat="server" DataIndex="PROPERTY_CONTROL_VALITADOR" Text="验证" />
            <ext:Column runat="server" DataIndex="PROPERTY_CONTROL_DATASOURCE" Text="数据源" />
            <ext:Column runat="server" DataIndex="ENABLE_NAME" Text="状态" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:400px;border:0;display:none"></iframe>
    </form>
    <script>
        function funcId() { return new URLSearchParams(location.search).get('FUNC_ID') || ''; }
        function readProperties() { Ext.net.directEvent('PropertyStoreHeadColumn', 'Read'); }
        window.addEventListener('load', readProperties);
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        function selectedRecords() { return [].map.call(document.querySelectorAll('tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        // 上移/下移一位：拖动到相邻属性之前/之后
        function move(n) { var r = selectedRecords(); if (r.length != 1) { alert('请选择一个属性'); return; } App.direct.ChangeSeq(funcId(), n < 0 ? 'before' : 'after', r[0].SEQ, r[0].SEQ + n).then(readProperties); }
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; readProperties(); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
    </script>
</body>
</html>
