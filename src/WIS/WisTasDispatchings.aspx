<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WisTasDispatchings.aspx.cs" Inherits="ALSAREL.Site.WIS.WisTasDispatchings" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>任务汇总</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hidOrderAddPageID" runat="server" />
        <ext:Hidden ID="jhMaterialId" runat="server" />
        <ext:Hidden ID="jhPplanCode" runat="server" />
        <ext:Panel ID="pnlTaskSubmit" runat="server">
            <ext:GridPanel ID="gpTaskSubmit" runat="server" Title="已下达计划（点击行展开工序）">
                <ext:Toolbar ID="Toolbar4" runat="server">
                    <ext:TextField ID="tfdSingleNumNew" runat="server" FieldLabel="套数" ReadOnly="true" />
                    <ext:FileUploadField ID="FileUploadField1" runat="server" Hidden="true" />
                    <ext:Button ID="btnUpload" runat="server" Text="默认工艺" Handler="defaults()" />
                </ext:Toolbar>
                <ext:Store runat="server" OnReadData="InitgpTaskSubmit">
                    <ext:ModelField runat="server" Name="pplan_id" />
                    <ext:ModelField runat="server" Name="pplan_code" />
                    <ext:ModelField runat="server" Name="jh_material_id" />
                    <ext:ModelField runat="server" Name="jh_material_name" />
                    <ext:ModelField runat="server" Name="pplan_num" />
                    <ext:ModelField runat="server" Name="pp_begin_str" />
                    <ext:ModelField runat="server" Name="pp_complete_str" />
                    <ext:ModelField runat="server" Name="releasedate_str" />
                    <ext:ModelField runat="server" Name="pg_sum" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
                <ext:Column runat="server" DataIndex="jh_material_id" Text="产品编号" />
                <ext:Column runat="server" DataIndex="jh_material_name" Text="产品名称" />
                <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
                <ext:Column runat="server" DataIndex="pp_begin_str" Text="计划开始" />
                <ext:Column runat="server" DataIndex="pp_complete_str" Text="计划完成" />
                <ext:Column runat="server" DataIndex="releasedate_str" Text="下达日期" />
                <ext:Column runat="server" DataIndex="pg_sum" Text="已派工数量" />
                <ext:GridView ID="GridView4" runat="server" />
                <ext:Grouping ID="Grouping1" runat="server" />
            </ext:GridPanel>
        </ext:Panel>
        <ext:GridPanel ID="gpnlTaskDetail" runat="server" Title="计划产品的 BOM（点击行展开工序派工）">
            <ext:Button runat="server" Text="编辑派工" Handler="edit('WisEditTaskDispatchings.aspx')" />
            <ext:Button runat="server" Text="查看派工" Handler="edit('WisEditTaskDispatching.aspx')" />
            <ext:Store ID="StoreTaskDetail" runat="server" OnReadData="InitTaskDetail" AutoLoad="false">
                <ext:ModelField runat="server" Name="bombill_id" />
                <ext:ModelField runat="server" Name="bomver_id" />
                <ext:ModelField runat="server" Name="version" />
                <ext:ModelField runat="server" Name="material_id" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="single_num" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="version" Text="BOM 版本" />
            <ext:Column runat="server" DataIndex="material_id" Text="组成物料" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="single_num" Text="组成数量" />
            <ext:RowExpander ID="rowExpander" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        var plan = null;
        // 展开行：所选行下方插入服务器返回的明细表格
        function expand(grid, html) {
            var tr = document.querySelector('#' + grid + ' tr.x-selected[data-record]');
            [].forEach.call(document.querySelectorAll('#' + grid + ' tr.x-expander'), function (x) { x.remove(); });
            if (tr) tr.insertAdjacentHTML('afterend', '<tr class="x-expander"><td colspan="20">' + html + '</td></tr>');
        }
        function rowSelected(grid, r) {
            if (grid == 'gpTaskSubmit') {
                plan = r;
                document.getElementById('jhMaterialId').value = r.jh_material_id;
                document.getElementById('jhPplanCode').value = r.pplan_code;
                App.direct.GetTaskDetail({ pplan_id: String(r.pplan_id) }).then(function (html) { expand(grid, html); reload('StoreTaskDetail'); });
            } else if (grid == 'gpnlTaskDetail' && plan) {
                App.direct.GetBomTaskDetail({ pplan_id: String(plan.pplan_id), bombill_id: String(r.bombill_id) }).then(function (html) { expand(grid, html); });
            }
        }
        function defaults() { if (plan) App.direct.GetTaskDetailSubmit({ pplan_id: String(plan.pplan_id) }).then(function (html) { expand('gpTaskSubmit', html); }); else alert('请选择计划'); }
        function edit(page) {
            var r = selectedRecord('gpnlTaskDetail');
            if (r && plan) popup(page + '?bombill_id=' + r.bombill_id + '&pplancode=' + encodeURIComponent(plan.pplan_code));
        }
    </script>
</body>
</html>
