<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TaskAssignmentTest.aspx.cs" Inherits="ALSAREL.Site.WIS.TaskAssignmentTest" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>按工序派工</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hidOrderAddPageID" runat="server" />
        <ext:Hidden ID="bomver_id" runat="server" />
        <ext:Hidden ID="jhPplanCode" runat="server" />
        <ext:GridPanel ID="gpnlTaskDetail" runat="server" Title="计划产品的版本（点击行选择版本）">
            <ext:Store ID="StoreTaskDetail" runat="server" OnReadData="InitTaskDetail">
                <ext:ModelField runat="server" Name="pplan_id" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="pplan_num" />
                <ext:ModelField runat="server" Name="jh_material_id" />
                <ext:ModelField runat="server" Name="jh_material_name" />
                <ext:ModelField runat="server" Name="bomver_id" />
                <ext:ModelField runat="server" Name="version" />
                <ext:ModelField runat="server" Name="isdefault" />
                <ext:ModelField runat="server" Name="bombill_id" />
                <ext:ModelField runat="server" Name="material_id" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="single_num" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="产品编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="产品名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="version" Text="版本" />
            <ext:Column runat="server" DataIndex="isdefault" Text="默认" />
            <ext:Column runat="server" DataIndex="material_id" Text="组成物料" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="single_num" Text="组成数量" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnl" runat="server" Title="工序（选择行后设置本次派工数量）">
            <ext:NumberField ID="nowpg" runat="server" FieldLabel="本次派工数量" />
            <ext:Button ID="Button4" runat="server" Text="设置数量" Handler="setNow()" />
            <ext:Button ID="Button2" runat="server" Text="生成工单" Handler="save()" />
            <ext:Button ID="Button3" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
                <ext:ModelField runat="server" Name="probill_id" />
                <ext:ModelField runat="server" Name="process_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="last_process_code" />
                <ext:ModelField runat="server" Name="process_dscr" />
                <ext:ModelField runat="server" Name="hour" />
                <ext:ModelField runat="server" Name="hourunit" />
                <ext:ModelField runat="server" Name="ischeck" />
                <ext:ModelField runat="server" Name="isprepare" />
                <ext:ModelField runat="server" Name="dept_name" />
                <ext:ModelField runat="server" Name="pplan_num" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="nowpg_num" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序名称" />
            <ext:Column runat="server" DataIndex="last_process_code" Text="上道工序" />
            <ext:Column runat="server" DataIndex="hour" Text="单位工时" />
            <ext:Column runat="server" DataIndex="hourunit" Text="工时单位" />
            <ext:Column runat="server" DataIndex="ischeck" Text="是否必检" />
            <ext:Column runat="server" DataIndex="isprepare" Text="准备工序" />
            <ext:Column runat="server" DataIndex="dept_name" Text="部门" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="pg_num" Text="已派数量" />
            <ext:Column runat="server" DataIndex="nowpg_num" Text="本次派工数量" />
            <ext:GridView ID="GridView2" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        var basic = null;
        function rowSelected(grid, r) {
            if (grid != 'gpnlTaskDetail') return;
            basic = { pplan_code: r.pplan_code, jh_material_id: r.jh_material_id, jh_material_name: r.jh_material_name, bomver_id: String(r.bomver_id), version: r.version };
            document.getElementById('bomver_id').value = r.bomver_id;
            document.getElementById('jhPplanCode').value = r.pplan_code;
            reload('Store');
        }
        function setNow() {
            var n = document.querySelector('#nowpg input').value;
            [].forEach.call(document.querySelectorAll('#gpnl tr.x-selected[data-record]'), function (t) { var r = JSON.parse(t.dataset.record); r.nowpg_num = n; t.dataset.record = JSON.stringify(r); t.lastElementChild.textContent = n; });
        }
        function save() {
            if (!basic) { alert('请选择版本'); return; }
            var rows = [].map.call(document.querySelectorAll('#gpnl tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); }).filter(function (r) { return +r.nowpg_num > 0; });
            if (!rows.length) { alert('没有要派工的工序'); return; }
            App.direct.save_click(JSON.stringify(basic), JSON.stringify(rows)).then(function () { reload('Store'); });
        }
    </script>
</body>
</html>
