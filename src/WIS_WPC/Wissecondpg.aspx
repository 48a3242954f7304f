<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wissecondpg.aspx.cs" Inherits="ALSAREL.Site.WIS_WPC.Wissecondpg" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>二次派工</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="_pgid" runat="server" />
        <ext:Hidden ID="pplanid" runat="server" />
        <ext:Hidden ID="pgcode" runat="server" />
        <ext:Hidden ID="bgusername" runat="server" />
        <ext:Hidden ID="pgdevicename" runat="server" />
        <ext:Hidden ID="pgtype" runat="server" />
        <ext:Hidden ID="_pplan_code" runat="server" />
        <ext:Hidden ID="_jh_material_id" runat="server" />
        <ext:Hidden ID="_jh_material_name" runat="server" />
        <ext:Hidden ID="_bomver_id" runat="server" />
        <ext:Hidden ID="_version" runat="server" />
        <ext:Hidden ID="_pg_material_id" runat="server" />
        <ext:Hidden ID="_pg_material_name" runat="server" />
        <ext:Hidden ID="pplannum1" runat="server" />
        <ext:Hidden ID="_pgnum" runat="server" />
        <ext:Hidden ID="_opgnum" runat="server" />
        <ext:GridPanel ID="pgdinfo" runat="server" Title="我收到的工单（点击选择）">
            <ext:Button ID="Button4" runat="server" Text="二次派工" Handler="dispatch()" />
            <ext:Store ID="Store2" runat="server" OnReadData="Wisbg">
                <ext:ModelField runat="server" Name="pg_code" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="process_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="hour" />
                <ext:ModelField runat="server" Name="hourunit" />
                <ext:ModelField runat="server" Name="ischeck" />
                <ext:ModelField runat="server" Name="pg_device_name" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pg_code" Text="工单号" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序" />
            <ext:Column runat="server" DataIndex="pg_num" Text="派工数量" />
            <ext:Column runat="server" DataIndex="hour" Text="单位工时" />
            <ext:Column runat="server" DataIndex="hourunit" Text="工时单位" />
            <ext:Column runat="server" DataIndex="ischeck" Text="需检验" />
            <ext:Column runat="server" DataIndex="pg_device_name" Text="设备" />
            <ext:GridView ID="GridView2" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpTaskSubmit" runat="server" Title="我派出的工单">
            <ext:Toolbar ID="Toolbar4" runat="server">
                <ext:DateField ID="dfStart" runat="server" FieldLabel="派工日期" Format="yyyy-MM-dd" />
                <ext:DateField ID="dfEnd" runat="server" FieldLabel="至" Format="yyyy-MM-dd" />
                <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('ypg', 'Read')" />
            </ext:Toolbar>
            <ext:Store ID="ypg" runat="server" OnReadData="InitgpTaskSubmit">
                <ext:ModelField runat="server" Name="pg_code" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="bg_username" />
                <ext:ModelField runat="server" Name="pg_device_name" />
                <ext:ModelField runat="server" Name="pg_time" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pg_code" Text="工单号" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序" />
            <ext:Column runat="server" DataIndex="pg_num" Text="派工数量" />
            <ext:Column runat="server" DataIndex="bg_username" Text="加工人" />
            <ext:Column runat="server" DataIndex="pg_device_name" Text="设备" />
            <ext:Column runat="server" DataIndex="pg_time" Text="派工时间" />
            <ext:GridView ID="GridView4" runat="server" />
        </ext:GridPanel>
        <a href="Bglogin.aspx">返回</a>
    </form>
    <script>
        var fields = { _pgid: 'pg_id', pplanid: 'pplan_id', pgcode: 'pg_code', _pplan_code: 'pplan_code', _jh_material_id: 'jh_material_id', _jh_material_name: 'jh_material_name',
            _bomver_id: 'bomver_id', _version: 'version', _pg_material_id: 'pg_material_id', _pg_material_name: 'pg_material_name', pplannum1: 'pplan_num1', _opgnum: 'pg_num' };
        function setVal(n, v) { document.forms[0].elements[n].value = v == null ? '' : v; }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#pgdinfo tr[data-record]'); if (!tr) return;
            document.querySelectorAll('#pgdinfo tr.x-selected').forEach(function (t) { t.classList.remove('x-selected'); });
            tr.classList.add('x-selected');
            var r = JSON.parse(tr.dataset.record); for (var n in fields) setVal(n, r[fields[n]]);
        });
        // 选中的工单改派给他人（整单）或拆出一部分数量派给他人
        function dispatch() {
            var tr = document.querySelector('#pgdinfo tr.x-selected'); if (!tr) { alert('请选择工单'); return; }
            var r = JSON.parse(tr.dataset.record);
            var user = prompt('派给（姓名）', ''); if (user === null) return;
            var device = prompt('设备名称（可空）', ''); if (device === null) return;
            var num = prompt('派工数量（不超过 ' + r.pg_num + '）', r.pg_num); if (num === null) return;
            if (!/^\d+$/.test(num) || +num <= 0 || +num > r.pg_num) { alert('派工数量应为 1 至 ' + r.pg_num); return; }
            if (!user && +num < r.pg_num) { alert('拆分派工须指定加工人'); return; }
            if (user) { r.bg_username = user; setVal('bgusername', user); } else delete r.bg_username;
            if (device) { r.pg_devicename = device; setVal('pgdevicename', device); }
            setVal('_pgnum', num);
            App.direct.save_click(JSON.stringify([r])).then(function () { Ext.net.directEvent('Store2', 'Read'); Ext.net.directEvent('ypg', 'Read'); });
        }
    </script>
</body>
</html>
