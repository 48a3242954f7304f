<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProductPlan.aspx.cs" Inherits="ALSAREL.Site.WIS.ProductPlan" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>生产计划管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidSubPageID" runat="server" />
        <ext:Panel ID="Panel1" runat="server">
            <uc:wucButtonTools ID="buttonTools" runat="server" />
        </ext:Panel>
        <ext:GridPanel ID="OrderPlanToTrans" runat="server" Title="未下达计划">
            <ext:Button runat="server" Text="下达" Handler="release('OrderPlanToTrans')" />
            <ext:Store ID="OrderPlan1" runat="server" OnReadData="BindOrderPlan">
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="jh_material_id" />
                <ext:ModelField runat="server" Name="jh_material_name" />
                <ext:ModelField runat="server" Name="pplan_num" />
                <ext:ModelField runat="server" Name="pp_begin_str" />
                <ext:ModelField runat="server" Name="pp_complete_str" />
                <ext:ModelField runat="server" Name="xs_code" />
                <ext:ModelField runat="server" Name="releasedate_str" />
                <ext:ModelField runat="server" Name="notes" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="物料编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="pp_begin_str" Text="计划开始" />
            <ext:Column runat="server" DataIndex="pp_complete_str" Text="计划完成" />
            <ext:Column runat="server" DataIndex="xs_code" Text="销售订单" />
            <ext:Column runat="server" DataIndex="releasedate_str" Text="下达日期" />
            <ext:Column runat="server" DataIndex="notes" Text="备注" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="GridPanel1" runat="server" Title="已下达计划">
            <ext:DateField ID="dfStart1" runat="server" FieldLabel="下达日期" />
            <ext:DateField ID="dfEnd1" runat="server" FieldLabel="至" />
            <ext:Button runat="server" Text="查询" Handler="reload('store1')" />
            <ext:Button runat="server" Text="撤回" Handler="withdraw('GridPanel1')" />
            <ext:Button runat="server" Text="强制完成" Handler="setState('GridPanel1',3)" />
            <ext:Button runat="server" Text="作废" Handler="setState('GridPanel1',4)" />
            <ext:Button runat="server" Text="停用" Handler="setState('GridPanel1',6)" />
            <ext:Store ID="store1" runat="server" OnReadData="BindOrderPlan1">
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="jh_material_id" />
                <ext:ModelField runat="server" Name="jh_material_name" />
                <ext:ModelField runat="server" Name="pplan_num" />
                <ext:ModelField runat="server" Name="pp_begin_str" />
                <ext:ModelField runat="server" Name="pp_complete_str" />
                <ext:ModelField runat="server" Name="xs_code" />
                <ext:ModelField runat="server" Name="releasedate_str" />
                <ext:ModelField runat="server" Name="notes" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="物料编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="pp_begin_str" Text="计划开始" />
            <ext:Column runat="server" DataIndex="pp_complete_str" Text="计划完成" />
            <ext:Column runat="server" DataIndex="xs_code" Text="销售订单" />
            <ext:Column runat="server" DataIndex="releasedate_str" Text="下达日期" />
            <ext:Column runat="server" DataIndex="notes" Text="备注" />
            <ext:GridView ID="GridView5" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar5" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="TransedOrderPlan" runat="server" Title="已完成计划">
            <ext:DateField ID="dfStart2" runat="server" FieldLabel="下达日期" />
            <ext:DateField ID="dfEnd2" runat="server" FieldLabel="至" />
            <ext:Button runat="server" Text="查询" Handler="reload('store2')" />
            <ext:Store ID="store2" runat="server" OnReadData="BindOrderPlan2">
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="jh_material_id" />
                <ext:ModelField runat="server" Name="jh_material_name" />
                <ext:ModelField runat="server" Name="pplan_num" />
                <ext:ModelField runat="server" Name="pp_begin_str" />
                <ext:ModelField runat="server" Name="pp_complete_str" />
                <ext:ModelField runat="server" Name="xs_code" />
                <ext:ModelField runat="server" Name="releasedate_str" />
                <ext:ModelField runat="server" Name="notes" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="物料编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="pp_begin_str" Text="计划开始" />
            <ext:Column runat="server" DataIndex="pp_complete_str" Text="计划完成" />
            <ext:Column runat="server" DataIndex="xs_code" Text="销售订单" />
            <ext:Column runat="server" DataIndex="releasedate_str" Text="下达日期" />
            <ext:Column runat="server" DataIndex="notes" Text="备注" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="GridPanel3" runat="server" Title="已作废计划">
            <ext:DateField ID="dfStart3" runat="server" FieldLabel="下达日期" />
            <ext:DateField ID="dfEnd3" runat="server" FieldLabel="至" />
            <ext:Button runat="server" Text="查询" Handler="reload('store3')" />
            <ext:Store ID="store3" runat="server" OnReadData="BindOrderPlan3">
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="jh_material_id" />
                <ext:ModelField runat="server" Name="jh_material_name" />
                <ext:ModelField runat="server" Name="pplan_num" />
                <ext:ModelField runat="server" Name="pp_begin_str" />
                <ext:ModelField runat="server" Name="pp_complete_str" />
                <ext:ModelField runat="server" Name="xs_code" />
                <ext:ModelField runat="server" Name="releasedate_str" />
                <ext:ModelField runat="server" Name="notes" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="物料编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="pp_begin_str" Text="计划开始" />
            <ext:Column runat="server" DataIndex="pp_complete_str" Text="计划完成" />
            <ext:Column runat="server" DataIndex="xs_code" Text="销售订单" />
            <ext:Column runat="server" DataIndex="releasedate_str" Text="下达日期" />
            <ext:Column runat="server" DataIndex="notes" Text="备注" />
            <ext:GridView ID="GridView3" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar3" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="GridPanel4" runat="server" Title="已停用计划">
            <ext:DateField ID="dfStart4" runat="server" FieldLabel="下达日期" />
            <ext:DateField ID="dfEnd4" runat="server" FieldLabel="至" />
            <ext:Button runat="server" Text="查询" Handler="reload('store4')" />
            <ext:Button runat="server" Text="重新启用" Handler="restart('GridPanel4')" />
            <ext:Store ID="store4" runat="server" OnReadData="BindOrderPlan4">
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="jh_material_id" />
                <ext:ModelField runat="server" Name="jh_material_name" />
                <ext:ModelField runat="server" Name="pplan_num" />
                <ext:ModelField runat="server" Name="pp_begin_str" />
                <ext:ModelField runat="server" Name="pp_complete_str" />
                <ext:ModelField runat="server" Name="xs_code" />
                <ext:ModelField runat="server" Name="releasedate_str" />
                <ext:ModelField runat="server" Name="notes" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="物料编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="pp_begin_str" Text="计划开始" />
            <ext:Column runat="server" DataIndex="pp_complete_str" Text="计划完成" />
            <ext:Column runat="server" DataIndex="xs_code" Text="销售订单" />
            <ext:Column runat="server" DataIndex="releasedate_str" Text="下达日期" />
            <ext:Column runat="server" DataIndex="notes" Text="备注" />
            <ext:GridView ID="GridView4" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar4" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        function refresh() { ['OrderPlan1', 'store1', 'store2', 'store3', 'store4'].forEach(reload); }
        function code(grid) { var r = selectedRecord(grid); return r && r.pplan_code; }
        function doAdd() { popup('CreatePplan.aspx'); }
        function doEdit() { var c = code('OrderPlanToTrans'); if (c) popup('EditPplan.aspx?ID=' + encodeURIComponent(c)); }
        function doDelete() { var c = code('OrderPlanToTrans'); if (c && confirm('确定删除计划 ' + c + '？')) App.direct.DeletePplan(c); }
        function release(grid) { var c = code(grid); if (c) App.direct.setPgState(c, 2).then(refresh); }
        function withdraw(grid) { var c = code(grid); if (c) App.direct.setPgState(c, 1).then(function () { return App.direct.setPgState_1(c, 0); }).then(refresh); }
        function setState(grid, typeid) { var c = code(grid); if (c) App.direct.SetPplanState(c, typeid).then(refresh); }
        function restart(grid) { var c = code(grid); if (c) App.direct.reStart(c).then(refresh); }
    </script>
</body>
</html>
