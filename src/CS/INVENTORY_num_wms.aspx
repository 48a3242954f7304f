<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="INVENTORY_num_wms.aspx.cs" Inherits="ALSAREL.Site.CS.INVENTORY_num_wms" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>当前库存（WMS）</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Panel ID="GridPanel1" runat="server" Title="查询条件">
            <ext:TextField ID="materid" runat="server" FieldLabel="物品编号" />
            <ext:TextField ID="matername" runat="server" FieldLabel="容器编码" />
            <ext:TextField ID="texturedscr" runat="server" FieldLabel="材质" />
            <ext:TextField ID="specdscr" runat="server" FieldLabel="规格" />
            <ext:ComboBox ID="cbxorganization" runat="server" FieldLabel="库房" DisplayField="Warehouse_name" ValueField="Warehouse_name">
                <ext:Store ID="deptinfo" runat="server" OnReadData="deptload">
                    <ext:ModelField runat="server" Name="Warehouse_name" />
                </ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnSearch" runat="server" Text="查询" Handler="Ext.net.directEvent('dqkcStore','Read')" />
            <ext:Button ID="btnExcel" runat="server" Text="导出Excel" OnDirectClick="Excel" />
        </ext:Panel>
        <ext:GridPanel ID="dqkc" runat="server" Title="当前库存">
            <ext:Store ID="dqkcStore" runat="server" OnReadData="INVENTORYNUM">
                <ext:ModelField runat="server" Name="skuCode" />
                <ext:ModelField runat="server" Name="skuName" />
                <ext:ModelField runat="server" Name="qty" />
                <ext:ModelField runat="server" Name="lockedQty" />
                <ext:ModelField runat="server" Name="safetyQty" />
                <ext:ModelField runat="server" Name="containerCode" />
                <ext:ModelField runat="server" Name="positionCode" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="skuCode" Text="物品编号" />
            <ext:Column runat="server" DataIndex="skuName" Text="物品名称" />
            <ext:Column runat="server" DataIndex="qty" Text="当前库存" />
            <ext:Column runat="server" DataIndex="lockedQty" Text="占用库存" />
            <ext:Column runat="server" DataIndex="safetyQty" Text="安全库存" />
            <ext:Column runat="server" DataIndex="containerCode" Text="容器编码" />
            <ext:Column runat="server" DataIndex="positionCode" Text="容器位置编码" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
    </form>
    <script>window.addEventListener('load', function () { Ext.net.directEvent('deptinfo', 'Read'); });</script>
</body>
</html>
