<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WISbgdetail.aspx.cs" Inherits="ALSAREL.Site.WIS_report.WISbgdetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>报工明细</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:DateField ID="dfStart1" runat="server" FieldLabel="开始日期" />
        <ext:DateField ID="dfStart2" runat="server" FieldLabel="结束日期" />
        <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('Store2', 'Read')" />
        <ext:Button ID="btnExcel" runat="server" Text="导出Excel" OnClick="Excel" />
        <ext:GridPanel ID="pgdinfo" runat="server" Title="报工明细">
            <ext:Store ID="Store2" runat="server" OnReadData="initprocess">
                <ext:ModelField runat="server" Name="bg_code" />
                <ext:ModelField runat="server" Name="pg_code" />
                <ext:ModelField runat="server" Name="batch_code" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="pg_material_id" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="process_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="bg_username" />
                <ext:ModelField runat="server" Name="hour" />
                <ext:ModelField runat="server" Name="hourunit" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="bg_num" />
                <ext:ModelField runat="server" Name="bg_begin" />
                <ext:ModelField runat="server" Name="bg_end" />
                <ext:ModelField runat="server" Name="need_time" />
                <ext:ModelField runat="server" Name="use_time" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="bg_code" Text="报工单号" />
            <ext:Column runat="server" DataIndex="pg_code" Text="派工单号" />
            <ext:Column runat="server" DataIndex="batch_code" Text="工单批次号" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划单号" />
            <ext:Column runat="server" DataIndex="pg_material_id" Text="零件编号" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="零件名称" />
            <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序名称" />
            <ext:Column runat="server" DataIndex="bg_username" Text="加工人员" />
            <ext:Column runat="server" DataIndex="hour" Text="单件工时" />
            <ext:Column runat="server" DataIndex="hourunit" Text="工时单位" />
            <ext:Column runat="server" DataIndex="pg_num" Text="派工数量" />
            <ext:Column runat="server" DataIndex="bg_num" Text="报工数量" />
            <ext:Column runat="server" DataIndex="bg_begin" Text="开始加工" />
            <ext:Column runat="server" DataIndex="bg_end" Text="完工时间" />
            <ext:Column runat="server" DataIndex="need_time" Text="理论用时" />
            <ext:Column runat="server" DataIndex="use_time" Text="实际用时" />
            <ext:GridView ID="GridView2" runat="server" />
        </ext:GridPanel>
    </form>
</body>
</html>
