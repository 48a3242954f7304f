<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="INVENTORY_num.aspx.cs" Inherits="ALSAREL.Site.CS.INVENTORY_num" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>库存量</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Panel ID="GridPanel1" runat="server" Title="查询条件">
            <ext:TextField ID="materid" runat="server" FieldLabel="物品编号" />
            <ext:TextField ID="matername" runat="server" FieldLabel="物品名称" />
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
        <ext:GridPanel ID="dqkc" runat="server" Title="库存量">
            <ext:Store ID="dqkcStore" runat="server" OnReadData="INVENTORYNUM">
                <ext:ModelField runat="server" Name="物品编号" />
                <ext:ModelField runat="server" Name="物品名称" />
                <ext:ModelField runat="server" Name="规格" />
                <ext:ModelField runat="server" Name="材质" />
                <ext:ModelField runat="server" Name="库存量" />
                <ext:ModelField runat="server" Name="单位" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="物品编号" Text="物品编号" />
            <ext:Column runat="server" DataIndex="物品名称" Text="物品名称" />
            <ext:Column runat="server" DataIndex="规格" Text="规格" />
            <ext:Column runat="server" DataIndex="材质" Text="材质" />
            <ext:Column runat="server" DataIndex="库存量" Text="库存量" />
            <ext:Column runat="server" DataIndex="单位" Text="单位" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
    </form>
    <script>window.addEventListener('load', function () { Ext.net.directEvent('deptinfo', 'Read'); });</script>
</body>
</html>
