<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WisTaskDispatchingTest.aspx.cs" Inherits="ALSAREL.Site.WIS.WisTaskDispatchingTest" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>派工管理</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hidOrderAddPageID" runat="server" />
        <ext:Hidden ID="jhMaterialId" runat="server" />
        <ext:Hidden ID="jhPplanCode" runat="server" />
        <ext:Hidden ID="pplan_id" runat="server" />
        <ext:Hidden ID="bgnum_1" runat="server" />
        <ext:GridPanel ID="gpTask" runat="server" Title="待派工计划">
            <ext:Button runat="server" Text="按工序派工" Handler="assign()" />
            <ext:Button runat="server" Text="按 BOM 派工" Handler="bomAssign()" />
            <ext:Button runat="server" Text="设为已派工" Handler="setPlan('gpTask', 'plantype')" />
            <ext:Store ID="dpg" runat="server" OnReadData="InitgpTask">
                <ext:ModelField runat="server" Name="pplan_id" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="jh_material_id" />
                <ext:ModelField runat="server" Name="jh_material_name" />
                <ext:ModelField runat="server" Name="pplan_num" />
                <ext:ModelField runat="server" Name="pp_begin_str" />
                <ext:ModelField runat="server" Name="pp_complete_str" />
                <ext:ModelField runat="server" Name="releasedate_str" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="物料编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="pp_begin_str" Text="计划开始" />
            <ext:Column runat="server" DataIndex="pp_complete_str" Text="计划完成" />
            <ext:Column runat="server" DataIndex="releasedate_str" Text="下达日期" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpTaskSubmit" runat="server" Title="已派工单">
            <ext:Toolbar ID="Toolbar4" runat="server">
                <ext:DateField ID="dfStart" runat="server" FieldLabel="派工日期" />
                <ext:DateField ID="dfEnd" runat="server" FieldLabel="至" />
                <ext:Button runat="server" Text="查询" Handler="reload('ypg')" />
                <ext:Button runat="server" Text="修改" Handler="edit()" />
                <ext:Button runat="server" Text="删除" Handler="del()" />
                <ext:Button runat="server" Text="打印工单" Handler="printOrders('FastPrint.aspx?pgcode=')" />
                <ext:Button runat="server" Text="打印工单（报表）" Handler="printOrders('Report/pgdreprot.aspx?pg_code=')" />
            </ext:Toolbar>
            <ext:Store ID="ypg" runat="server" OnReadData="InitgpTaskSubmit">
                <ext:ModelField runat="server" Name="pg_id" />
                <ext:ModelField runat="server" Name="pg_code" />
                <ext:ModelField runat="server" Name="batch_code" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="process_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="dept_name" />
                <ext:ModelField runat="server" Name="bg_username" />
                <ext:ModelField runat="server" Name="pg_device_name" />
                <ext:ModelField runat="server" Name="pgtype" />
                <ext:ModelField runat="server" Name="pg_time_str" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pg_code" Text="工单号" />
            <ext:Column runat="server" DataIndex="batch_code" Text="批次" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序名称" />
            <ext:Column runat="server" DataIndex="pg_num" Text="派工数量" />
            <ext:Column runat="server" DataIndex="dept_name" Text="部门" />
            <ext:Column runat="server" DataIndex="bg_username" Text="报工人" />
            <ext:Column runat="server" DataIndex="pg_device_name" Text="设备" />
            <ext:Column runat="server" DataIndex="pgtype" Text="状态" />
            <ext:Column runat="server" DataIndex="pg_time_str" Text="派工时间" />
            <ext:GridView ID="GridView4" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="InitpgTask1" runat="server" Title="已派工计划">
            <ext:DateField ID="dfStart1" runat="server" FieldLabel="下达日期" />
            <ext:DateField ID="dfEnd1" runat="server" FieldLabel="至" />
            <ext:Button runat="server" Text="查询" Handler="reload('ypgplan')" />
            <ext:Button runat="server" Text="重新下发派工" Handler="setPlan('InitpgTask1', 'plantype_1')" />
            <ext:Store ID="ypgplan" runat="server" OnReadData="InitypgPlan">
                <ext:ModelField runat="server" Name="pplan_id" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="jh_material_id" />
                <ext:ModelField runat="server" Name="jh_material_name" />
                <ext:ModelField runat="server" Name="pplan_num" />
                <ext:ModelField runat="server" Name="pp_begin_str" />
                <ext:ModelField runat="server" Name="pp_complete_str" />
                <ext:ModelField runat="server" Name="releasedate_str" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="物料编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="pp_begin_str" Text="计划开始" />
            <ext:Column runat="server" DataIndex="pp_complete_str" Text="计划完成" />
            <ext:Column runat="server" DataIndex="releasedate_str" Text="下达日期" />
            <ext:GridView ID="GridView2" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        function refresh() { ['dpg', 'ypg', 'ypgplan'].forEach(reload); }
        function assign() { var r = selectedRecord('gpTask'); if (r) popup('TaskAssignmentTest.aspx?planid=' + r.pplan_id); }
        function bomAssign() { var r = selectedRecord('gpTask'); if (r) popup('Wisprocesspg.aspx?planid=' + r.pplan_id + '&materialid=' + encodeURIComponent(r.jh_material_id)); }
        function setPlan(grid, method) { var r = selectedRecord(grid); if (r) App.direct[method](String(r.pplan_id), r.jh_material_id); }
        function edit() {
            var r = selectedRecord('gpTaskSubmit'); if (!r) return;
            App.direct.isInWorking(String(r.pg_id)).then(function () {
                if (+document.getElementById('bgnum_1').value > 0) alert('已报工，不可修改'); else popup('WisTaskDispatchingEdit.aspx?pgcode=' + encodeURIComponent(r.pg_code));
            });
        }
        function printOrders(page) {
            var r = selectedRecords('gpTaskSubmit');
            if (r.length) window.open(page + encodeURIComponent(r.map(function (x) { return x.pg_code; }).join('|'))); else alert('请选择工单');
        }
        function del() { var r = selectedRecord('gpTaskSubmit'); if (r && confirm('确定删除工单 ' + r.pg_code + '？')) App.direct.deleteTaskSubmit(r.pg_code, String(r.pg_id)); }
    </script>
</body>
</html>
