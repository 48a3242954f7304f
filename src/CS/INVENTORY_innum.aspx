<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="INVENTORY_innum.aspx.cs" Inherits="ALSAREL.Site.CS.INVENTORY_innum" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>入库数量</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Panel ID="GridPanel1" runat="server" Title="查询条件">
            <ext:TextField ID="materid" runat="server" FieldLabel="物品编号" />
            <ext:TextField ID="matername" runat="server" FieldLabel="物品名称" />
            <ext:TextField ID="texturedscr" runat="server" FieldLabel="材质" />
            <ext:TextField ID="specdscr" runat="server" FieldLabel="规格" />
            <ext:DateField ID="RKDate1" runat="server" FieldLabel="入库时间" Format="Y-m-d" />
            <ext:DateField ID="RKDate2" runat="server" FieldLabel="至" Format="Y-m-d" />
            <ext:Button ID="btnSearch" runat="server" Text="查询" Handler="Ext.net.directEvent('dqkcStore','Read')" />
            <ext:Button ID="btnExcel" runat="server" Text="导出Excel" OnDirectClick="Excel" />
        </ext:Panel>
        <ext:GridPanel ID="dqkc" runat="server" Title="入库数量">
            <ext:Store ID="dqkcStore" runat="server" OnReadData="INVENTORYINNUM">
                <ext:ModelField runat="server" Name="物品编号" />
                <ext:ModelField runat="server" Name="物品名称" />
                <ext:ModelField runat="server" Name="规格" />
                <ext:ModelField runat="server" Name="材质" />
                <ext:ModelField runat="server" Name="入库数量" />
                <ext:ModelField runat="server" Name="入库类型" />
                <ext:ModelField runat="server" Name="单位" />
                <ext:ModelField runat="server" Name="入库时间" />
                <ext:ModelField runat="server" Name="操作人" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="物品编号" Text="物品编号" />
            <ext:Column runat="server" DataIndex="物品名称" Text="物品名称" />
            <ext:Column runat="server" DataIndex="规格" Text="规格" />
            <ext:Column runat="server" DataIndex="材质" Text="材质" />
            <ext:Column runat="server" DataIndex="入库数量" Text="入库数量" />
            <ext:Column runat="server" DataIndex="入库类型" Text="入库类型" />
            <ext:Column runat="server" DataIndex="单位" Text="单位" />
            <ext:Column runat="server" DataIndex="入库时间" Text="入库时间" />
            <ext:Column runat="server" DataIndex="操作人" Text="操作人" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
    </form>
    <script>window.addEventListener('load', function () { Ext.net.directEvent('dqkcStore', 'Read'); });</script>
</body>
</html>
