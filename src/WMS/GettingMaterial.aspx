<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GettingMaterial.aspx.cs" Inherits="ALSAREL.Site.WMS.GettingMaterial" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>生产领料</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager runat="server" />
        <ext:GridPanel ID="gpnl" runat="server" Title="领料中的申请（单击选择）">
            <ext:Toolbar runat="server">
                <ext:DateField ID="startDt1" runat="server" FieldLabel="申请日期从" />
                <ext:DateField ID="endDt1" runat="server" FieldLabel="到" />
                <ext:ComboBox ID="cbxMaterialType" runat="server" FieldLabel="物料类型">
                    <ext:ListItem runat="server" Text="全部" Value="" />
                    <ext:ListItem runat="server" Text="原材料" Value="1" />
                    <ext:ListItem runat="server" Text="半成品" Value="2" />
                    <ext:ListItem runat="server" Text="成品" Value="3" />
                </ext:ComboBox>
                <ext:Button ID="btnCheck1" runat="server" Text="查询" Handler="Ext.net.directEvent('store', 'Read')" />
                <button type="button" onclick="open1('GettingMaterialApply.aspx')">领料</button>
                <button type="button" onclick="open1('GettingMaterialGiveback.aspx')">退料</button>
                <button type="button" onclick="open1('GettingMaterialRecord.aspx')">领退记录</button>
                <button type="button" onclick="complete()">完成</button>
            </ext:Toolbar>
            <ext:Store ID="store" runat="server" OnReadData="loadData">
                <ext:Model runat="server" IDProperty="GUID" />
                <ext:ModelField runat="server" Name="GUID" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="batch_code" />
                <ext:ModelField runat="server" Name="pg_material_id" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="MATERIAL_TYPE_DSCR" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="create_time" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="batch_code" Text="批次" />
            <ext:Column runat="server" DataIndex="pg_material_id" Text="物料ID" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="MATERIAL_TYPE_DSCR" Text="类型" />
            <ext:Column runat="server" DataIndex="pg_num" Text="数量" />
            <ext:Column runat="server" DataIndex="create_time" Text="申请时间" />
            <ext:GridView ID="GridView" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnl2" runat="server" Title="已完成的申请">
            <ext:Toolbar runat="server">
                <ext:DateField ID="startDt2" runat="server" FieldLabel="申请日期从" />
                <ext:DateField ID="endDt2" runat="server" FieldLabel="到" />
                <ext:Button ID="btnCheck2" runat="server" Text="查询" Handler="Ext.net.directEvent('store2', 'Read')" />
            </ext:Toolbar>
            <ext:Store ID="store2" runat="server" OnReadData="loadData2">
                <ext:Model runat="server" IDProperty="GUID" />
                <ext:ModelField runat="server" Name="GUID" />
                <ext:ModelField runat="server" Name="pplan_code" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="pg_num" />
                <ext:ModelField runat="server" Name="create_time" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="pplan_code" Text="计划号" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="物料名称" />
            <ext:Column runat="server" DataIndex="pg_num" Text="数量" />
            <ext:Column runat="server" DataIndex="create_time" Text="申请时间" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
    </form>
    <script>
        function open1(page) { var r = one('gpnl'); if (r) location.href = page + '?parent_guid=' + encodeURIComponent(r.GUID) + '&pg_num=' + r.pg_num; }
        function complete() {
            var r = one('gpnl');
            if (r && confirm('该申请领料完成？')) App.direct.setComplete(r.GUID).then(function () { Ext.net.directEvent('store', 'Read'); Ext.net.directEvent('store2', 'Read'); });
        }
    </script>
</body>
</html>
