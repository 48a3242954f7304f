<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wisuserbg.aspx.cs" Inherits="ALSAREL.Site.WIS_WPC.Wisuserbg" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>我的报工</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="pgid" runat="server" />
        <ext:Hidden ID="pplanid" runat="server" />
        <ext:Hidden ID="pgcode" runat="server" />
        <ext:Hidden ID="bgusername" runat="server" />
        <ext:Hidden ID="pgdevicename" runat="server" />
        <ext:Hidden ID="pgtype" runat="server" />
        <ext:Button runat="server" Text="刷新" Handler="Ext.net.directEvent('Store2', 'Read')" />
        <ext:GridPanel ID="pgdinfo" runat="server" Title="我的报工">
            <ext:Store ID="Store2" runat="server" OnReadData="Wisbg">
                <ext:ModelField runat="server" Name="bg_code" />
                <ext:ModelField runat="server" Name="pg_code" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="bg_num" />
                <ext:ModelField runat="server" Name="good_num" />
                <ext:ModelField runat="server" Name="check_state" />
                <ext:ModelField runat="server" Name="bg_end" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="bg_code" Text="报工单号" />
            <ext:Column runat="server" DataIndex="pg_code" Text="工单号" />
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="process_name" Text="工序" />
            <ext:Column runat="server" DataIndex="bg_num" Text="报工数量" />
            <ext:Column runat="server" DataIndex="good_num" Text="合格数量" />
            <ext:Column runat="server" DataIndex="check_state" Text="检验状态" />
            <ext:Column runat="server" DataIndex="bg_end" Text="报工时间" />
            <ext:GridView ID="GridView2" runat="server" />
        </ext:GridPanel>
    </form>
</body>
</html>
