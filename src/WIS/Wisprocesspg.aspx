<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wisprocesspg.aspx.cs" Inherits="ALSAREL.Site.WIS.Wisprocesspg" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>按 BOM 派工</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="CurrentMaterialID" runat="server" />
        <ext:Hidden ID="BomMaterialIds" runat="server" />
        <ext:Hidden ID="bomverid" runat="server" />
        <ext:Hidden ID="_hlevel2" runat="server" />
        <ext:Hidden ID="probillid" runat="server" />
        <ext:Hidden ID="pplannum1" runat="server" />
        <ext:Hidden ID="highlevel_num2" runat="server" />
        <ext:Hidden ID="_pplan_code" runat="server" />
        <ext:Hidden ID="_jh_material_id" runat="server" />
        <ext:Hidden ID="_jh_material_name" runat="server" />
        <ext:Hidden ID="_bomver_id" runat="server" />
        <ext:Hidden ID="_version" runat="server" />
        <ext:Hidden ID="_pg_material_id" runat="server" />
        <ext:Hidden ID="_pg_material_name" runat="server" />
        <ext:GridPanel ID="OrderPlanToTrans" runat="server" Title="生产计划">
            <ext:Store ID="OrderPlan1" runat="server">
                <ext:ModelField runat="server" Name="pplan_id" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="jh_material_id" />
                <ext:ModelField runat="server" Name="jh_material_name" />
                <ext:ModelField runat="server" Name="pplan_num" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="产品编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="产品名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:TreePanel ID="tpnl" runat="server" Title="BOM（点击物料查看工序）" RootVisible="true" Listeners-ItemClick-Handler="onNode(record.data)">
            <ext:TreeStore ID="treeStore" runat="server" OnReadData="NodeLoad" />
            <ext:TreeView ID="TreeView" runat="server" />
        </ext:TreePanel>
        <ext:Panel ID="pnl" runat="server">
            <ext:GridPanel ID="gpnl" runat="server" Title="物料版本">
                <ext:ComboBox ID="ComboBox2" runat="server" FieldLabel="版本" DisplayField="version" ValueField="version" onchange="otherVersion(this.value)">
                    <ext:Store ID="verinfo" runat="server" OnLoad="version_load">
                        <ext:Model ID="Model2" runat="server" IDProperty="bomver_id" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:Store ID="Store" runat="server">
                    <ext:ModelField runat="server" Name="bomver_id" />
                    <ext:ModelField runat="server" Name="material_id" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="version" />
                    <ext:ModelField runat="server" Name="pplan_num" />
                    <ext:ModelField runat="server" Name="hlevel" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="material_id" Text="物料编号" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="version" Text="版本" />
                <ext:Column runat="server" DataIndex="pplan_num" Text="需求数量" />
                <ext:GridView ID="GridView" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="producePlan" runat="server" Title="工序（选择行后设置数量、部门）">
                <ext:Button ID="Button1" runat="server" Text="全选" Handler="selectAll()" />
                <ext:NumberField ID="nowpg" runat="server" FieldLabel="本次派工数量" />
                <ext:Button ID="Button4" runat="server" Text="设置数量" Handler="setField('nowpg_num', document.querySelector('#nowpg input').value)" />
                <ext:ComboBox ID="ComboBox3" runat="server" FieldLabel="部门" DisplayField="ORGANIZATION_NAME" ValueField="ORGANIZATION_NAME">
                    <ext:Store ID="deptinfo" runat="server" OnLoad="dept_load">
                        <ext:Model ID="Model4" runat="server" IDProperty="ORGANIZATION_ID" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:Button ID="Button2" runat="server" Text="设置部门" Handler="setField('dept_name', document.querySelector('#ComboBox3 select').value)" />
                <ext:Button ID="btnsave" runat="server" Text="生成工单" Handler="save()" />
                <ext:Store ID="Store3" runat="server" OnReadData="InitProcess" AutoLoad="false">
                    <ext:ModelField runat="server" Name="probill_id" />
                    <ext:ModelField runat="server" Name="process_code" />
                    <ext:ModelField runat="server" Name="process_name" />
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
                <ext:Column runat="server" DataIndex="hour" Text="单位工时" />
                <ext:Column runat="server" DataIndex="hourunit" Text="工时单位" />
                <ext:Column runat="server" DataIndex="ischeck" Text="是否必检" />
                <ext:Column runat="server" DataIndex="isprepare" Text="准备工序" />
                <ext:Column runat="server" DataIndex="dept_name" Text="部门" />
                <ext:Column runat="server" DataIndex="pplan_num" Text="需求数量" />
                <ext:Column runat="server" DataIndex="pg_num" Text="已派数量" />
                <ext:Column runat="server" DataIndex="nowpg_num" Text="本次派工数量" />
                <ext:GridView ID="GridView2" runat="server" />
            </ext:GridPanel>
        </ext:Panel>
    </form>
    <script src="wis.js"></script>
    <script>
        function set(id, v) { document.getElementById(id).value = v == null ? '' : v; }
        var plan = document.querySelector('#OrderPlanToTrans tr[data-record]');
        if (plan) { plan = JSON.parse(plan.dataset.record); set('_pplan_code', plan.pplan_code); set('_jh_material_id', plan.jh_material_id); set('_jh_material_name', plan.jh_material_name); }
        var node = null;
        function onNode(d) {
            if (!d.bomver_id) { alert('该物料没有 BOM 版本'); return; }
            node = d;
            set('CurrentMaterialID', d.material_id); set('pplannum1', d.pplannum); set('_hlevel2', d._hlevel); set('highlevel_num2', d.highlevel_num);
            set('_bomver_id', d.bomver_id); set('_version', d.version); set('_pg_material_id', d.material_id); set('_pg_material_name', d.MATERIAL_NAME);
            App.direct.InitStore2(String(d.bomver_id), String(d.pplannum), d._hlevel || '', d.version || '', '1');
        }
        function otherVersion(v) { if (node && v) { set('_version', v); App.direct.InitStore2(String(node.bomver_id), String(node.pplannum), node._hlevel || '', v, '2'); } }
        function rows(sel) { return document.querySelectorAll('#producePlan tr' + (sel ? '.x-selected' : '') + '[data-record]'); }
        function selectAll() { [].forEach.call(rows(), function (t) { t.classList.add('x-selected'); t.style.background = '#dfe8f6'; }); }
        function setField(f, v) { [].forEach.call(rows(true), function (t) { var r = JSON.parse(t.dataset.record); r[f] = v; t.dataset.record = JSON.stringify(r); }); refreshCells(); }
        function refreshCells() { [].forEach.call(rows(), function (t) { var r = JSON.parse(t.dataset.record); t.cells[6].textContent = r.dept_name; t.cells[9].textContent = r.nowpg_num; }); }
        function save() {
            var v = [].map.call(rows(), function (t) { return JSON.parse(t.dataset.record); }).filter(function (r) { return +r.nowpg_num > 0; });
            if (!v.length) { alert('没有要派工的工序'); return; }
            App.direct.save_click(JSON.stringify(v));
        }
    </script>
</body>
</html>
