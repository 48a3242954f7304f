<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wisbfquery.aspx.cs" Inherits="ALSAREL.Site.WIS_report.Wisbfquery" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>报废统计</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hidOrderAddPageID" runat="server" />
        <ext:Hidden ID="jhMaterialId" runat="server" />
        <ext:Hidden ID="jhPplanCode" runat="server" />
        <ext:Hidden ID="status" runat="server" Text="gpTask" />
        <ext:DateField ID="dfStart1" runat="server" FieldLabel="派工开始" />
        <ext:DateField ID="dfStart2" runat="server" FieldLabel="至" />
        <ext:DateField ID="dfEnd1" runat="server" FieldLabel="报工开始" />
        <ext:DateField ID="dfEnd2" runat="server" FieldLabel="至" />
        <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('Store1', 'Read');Ext.net.directEvent('Store2', 'Read')" />
        <ext:Button ID="btnExcel1" runat="server" Text="导出按生产计划单" Handler="document.getElementById('status').value='gpTask'" OnClick="Excel" />
        <ext:Button ID="btnExcel2" runat="server" Text="导出按派工单" Handler="document.getElementById('status').value='gpTaskSubmit'" OnClick="Excel" />
        <ext:TabPanel ID="bftj" runat="server">
        <ext:GridPanel ID="gpTask" runat="server" Title="按生产计划单">
            <ext:Store ID="Store1" runat="server" OnReadData="getwisbf_1">
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="xs_code" />
                <ext:ModelField runat="server" Name="jh_material_id" />
                <ext:ModelField runat="server" Name="jh_material_name" />
                <ext:ModelField runat="server" Name="pplan_num" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="bg_num" />
                <ext:ModelField runat="server" Name="bfs" />
                <ext:ModelField runat="server" Name="bfl" />
                <ext:ModelField runat="server" Name="gfs" />
                <ext:ModelField runat="server" Name="gfl" />
                <ext:ModelField runat="server" Name="lfs" />
                <ext:ModelField runat="server" Name="lfl" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划单号" />
            <ext:Column runat="server" DataIndex="xs_code" Text="订单编号" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="产品编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="产品名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="pg_num" Text="工序总派工数量" />
            <ext:Column runat="server" DataIndex="bg_num" Text="总报工数量" />
            <ext:Column runat="server" DataIndex="bfs" Text="报废数" />
            <ext:Column runat="server" DataIndex="bfl" Text="报废率" />
            <ext:Column runat="server" DataIndex="gfs" Text="工废数" />
            <ext:Column runat="server" DataIndex="gfl" Text="工废总报废比" />
            <ext:Column runat="server" DataIndex="lfs" Text="料废数" />
            <ext:Column runat="server" DataIndex="lfl" Text="料废占总报废比" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpTaskSubmit" runat="server" Title="按派工单">
            <ext:Store ID="Store2" runat="server" OnReadData="getwisbf_2">
                <ext:ModelField runat="server" Name="pg_code" />
                <ext:ModelField runat="server" Name="pg_typeid" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="xs_code" />
                <ext:ModelField runat="server" Name="jh_material_id" />
                <ext:ModelField runat="server" Name="jh_material_name" />
                <ext:ModelField runat="server" Name="pplan_num" />
                <ext:ModelField runat="server" Name="pg_material_id" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="process_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="bg_num" />
                <ext:ModelField runat="server" Name="bfs" />
                <ext:ModelField runat="server" Name="bfl" />
                <ext:ModelField runat="server" Name="gfs" />
                <ext:ModelField runat="server" Name="gfl" />
                <ext:ModelField runat="server" Name="lfs" />
                <ext:ModelField runat="server" Name="lfl" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pg_code" Text="派工单号" />
            <ext:Column runat="server" DataIndex="pg_typeid" Text="来源" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划单号" />
            <ext:Column runat="server" DataIndex="xs_code" Text="订单编号" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="产品编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="产品名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="pg_material_id" Text="零件编号" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="零件名称" />
            <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序名称" />
            <ext:Column runat="server" DataIndex="pg_num" Text="派工数量" />
            <ext:Column runat="server" DataIndex="bg_num" Text="报工数量" />
            <ext:Column runat="server" DataIndex="bfs" Text="报废数" />
            <ext:Column runat="server" DataIndex="bfl" Text="报废率" />
            <ext:Column runat="server" DataIndex="gfs" Text="工废数" />
            <ext:Column runat="server" DataIndex="gfl" Text="工废总报废比" />
            <ext:Column runat="server" DataIndex="lfs" Text="料废数" />
            <ext:Column runat="server" DataIndex="lfl" Text="料废占总报废比" />
            <ext:GridView ID="GridView4" runat="server" />
        </ext:GridPanel>
        </ext:TabPanel>
    </form>
</body>
</html>
