<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ParameterSet.aspx.cs" Inherits="ALSAREL.Site.WIS.ParameterSet" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工序检验参数</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="CurrentMaterialID" runat="server" />
        <ext:Hidden ID="materialid" runat="server" />
        <ext:Hidden ID="bomverid" runat="server" />
        <ext:Hidden ID="probillid" runat="server" />
        <ext:Hidden ID="profid" runat="server" />
        <ext:Hidden ID="Hidden1" runat="server" />
        <ext:GridPanel ID="listplan" runat="server" Title="自制物料">
            <ext:Store ID="Store1" runat="server" OnReadData="InitStore">
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:Panel ID="pnl" runat="server">
            <ext:GridPanel ID="materialplan" runat="server" Title="版本">
                <ext:Store ID="Store2" runat="server" OnReadData="InitStoreone">
                    <ext:ModelField runat="server" Name="bomver_id" />
                    <ext:ModelField runat="server" Name="version" />
                    <ext:ModelField runat="server" Name="isdefault_dscr" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="version" Text="版本" />
                <ext:Column runat="server" DataIndex="isdefault_dscr" Text="默认" />
                <ext:GridView ID="GridView" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="producePlan" runat="server" Title="工序（选择工序设置检验参数）">
                <ext:Store ID="Store3" runat="server" OnReadData="InitProduce">
                    <ext:Model ID="ngreason" runat="server" IDProperty="probill_id" />
                    <ext:ModelField runat="server" Name="probill_id" />
                    <ext:ModelField runat="server" Name="process_code" />
                    <ext:ModelField runat="server" Name="process_name" />
                    <ext:ModelField runat="server" Name="ischeck" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
                <ext:Column runat="server" DataIndex="process_name" Text="工序名称" />
                <ext:Column runat="server" DataIndex="ischeck" Text="必检" />
                <ext:GridView ID="GridView2" runat="server" />
            </ext:GridPanel>
        </ext:Panel>
    </form>
    <script src="wis.js"></script>
    <script>
        function set(id, v) { document.getElementById(id).value = v; }
        function rowSelected(grid, r) {
            if (grid == 'listplan') { set('materialid', r.MATERIAL_ID); set('CurrentMaterialID', r.MATERIAL_ID); reload('Store2'); }
            else if (grid == 'materialplan') { set('bomverid', r.bomver_id); App.direct.InitProduce(r.bomver_id); }
            else if (grid == 'producePlan') {
                set('probillid', r.probill_id);
                popup('parameterSetting.aspx?_probillid=' + r.probill_id + '&process_code=' + encodeURIComponent(r.process_code || '') + '&process_name=' + encodeURIComponent(r.process_name || ''));
            }
        }
    </script>
</body>
</html>
