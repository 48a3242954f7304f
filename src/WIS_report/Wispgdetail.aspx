<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wispgdetail.aspx.cs" Inherits="ALSAREL.Site.WIS_report.Wispgdetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>派工明细</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:DateField ID="dfStart" runat="server" FieldLabel="派工开始" />
        <ext:DateField ID="dfEnd" runat="server" FieldLabel="派工结束" />
        <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('Store2', 'Read')" />
        <ext:Button ID="btnExcel" runat="server" Text="导出Excel" OnClick="Excel" />
        <ext:GridPanel ID="pgdinfo" runat="server" Title="派工明细">
            <ext:Store ID="Store2" runat="server" OnReadData="initprocess">
                <ext:ModelField runat="server" Name="pg_code" />
                <ext:ModelField runat="server" Name="pg_time" />
                <ext:ModelField runat="server" Name="pg_type_name" />
                <ext:ModelField runat="server" Name="batch_code" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="pg_material_id" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="process_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="bg_begin" />
                <ext:ModelField runat="server" Name="bg_end" />
                <ext:ModelField runat="server" Name="bg_num" />
                <ext:ModelField runat="server" Name="complete_rate" />
                <ext:ModelField runat="server" Name="good_num" />
                <ext:ModelField runat="server" Name="good_rate" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pg_code" Text="派工单号" />
            <ext:Column runat="server" DataIndex="pg_time" Text="派工时间" />
            <ext:Column runat="server" DataIndex="pg_type_name" Text="派工类型" />
            <ext:Column runat="server" DataIndex="batch_code" Text="批次号" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划单号" />
            <ext:Column runat="server" DataIndex="pg_material_id" Text="零件编号" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="零件名称" />
            <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序名称" />
            <ext:Column runat="server" DataIndex="pg_num" Text="派工数量" />
            <ext:Column runat="server" DataIndex="bg_begin" Text="开始加工" />
            <ext:Column runat="server" DataIndex="bg_end" Text="完工时间" />
            <ext:Column runat="server" DataIndex="bg_num" Text="报工数量" />
            <ext:Column runat="server" DataIndex="complete_rate" Text="完成率" />
            <ext:Column runat="server" DataIndex="good_num" Text="合格数量" />
            <ext:Column runat="server" DataIndex="good_rate" Text="合格率" />
            <ext:GridView ID="GridView2" runat="server" />
        </ext:GridPanel>
    </form>
</body>
</html>
