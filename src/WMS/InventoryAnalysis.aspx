<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InventoryAnalysis.aspx.cs" Inherits="ALSAREL.Site.WMS.InventoryAnalysis" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>库存分析</title></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <ext:Panel runat="server" Title="近 30 天库存趋势">
                <ext:CartesianChart ID="chartTrend" runat="server">
                    <ext:Store runat="server">
                        <ext:ModelField runat="server" Name="DATE" />
                        <ext:ModelField runat="server" Name="NUM" />
                    </ext:Store>
                </ext:CartesianChart>
            </ext:Panel>
            <ext:GridPanel ID="GridStock" runat="server" Title="库存明细">
                <ext:Store runat="server">
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                    <ext:ModelField runat="server" Name="WAREHOUSE_NAME" />
                    <ext:ModelField runat="server" Name="INVENTORY_NUM" />
                    <ext:ModelField runat="server" Name="DISTRIBUTE_NUM" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                <ext:Column runat="server" DataIndex="WAREHOUSE_NAME" Text="仓库" />
                <ext:Column runat="server" DataIndex="INVENTORY_NUM" Text="库存" />
                <ext:Column runat="server" DataIndex="DISTRIBUTE_NUM" Text="已分配" />
                <ext:GridView ID="GridView1" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="GridPanel1" runat="server" Title="未完成订单">
                <ext:Store ID="store1" runat="server">
                    <ext:ModelField runat="server" Name="ORDER_ID" />
                    <ext:ModelField runat="server" Name="ORDER_TYPE" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="NUM" />
                    <ext:ModelField runat="server" Name="CREATE_DATE" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="ORDER_ID" Text="订单号" />
                <ext:Column runat="server" DataIndex="ORDER_TYPE" Text="类型" />
                <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料" />
                <ext:Column runat="server" DataIndex="NUM" Text="数量" />
                <ext:Column runat="server" DataIndex="CREATE_DATE" Text="日期" />
            </ext:GridPanel>
        </ext:Viewport>
    </form>
</body>
</html>
