<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wisplandetail.aspx.cs" Inherits="ALSAREL.Site.WIS_report.Wisplandetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>加工进度</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="FormatType" runat="server" />
        <ext:DateField ID="dfStart1" runat="server" FieldLabel="计划开始" />
        <ext:DateField ID="dfStart2" runat="server" FieldLabel="至" />
        <ext:DateField ID="dfEnd1" runat="server" FieldLabel="计划完工" />
        <ext:DateField ID="dfEnd2" runat="server" FieldLabel="至" />
        <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('Store2', 'Read')" />
        <ext:Button ID="btnExcel" runat="server" Text="导出Excel" OnClick="Excel" />
        <ext:GridPanel ID="pgdinfo" runat="server" Title="加工进度">
            <ext:Store ID="Store2" runat="server" OnReadData="initprocess" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划单号" />
            <ext:Column runat="server" DataIndex="xs_code" Text="订单编号" />
            <ext:Column runat="server" DataIndex="jh_material_id" Text="产品编号" />
            <ext:Column runat="server" DataIndex="jh_material_name" Text="产品名称" />
            <ext:Column runat="server" DataIndex="pplan_num" Text="计划数量" />
            <ext:Column runat="server" DataIndex="pp_complete" Text="计划完工" />
            <ext:Column runat="server" DataIndex="releasedate" Text="下达日期" />
            <ext:Column runat="server" DataIndex="releaseusername" Text="下达人员" />
            <ext:Column runat="server" DataIndex="pg_num" Text="总派工数" />
            <ext:Column runat="server" DataIndex="bg_num" Text="完工数" />
            <ext:Column runat="server" DataIndex="to_done_num" Text="未完工" />
            <ext:Column runat="server" DataIndex="complete_rate" Text="完工率" />
            <ext:GridView ID="GridView2" runat="server" />
        </ext:GridPanel>
    </form>
</body>
</html>
