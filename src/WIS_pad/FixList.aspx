<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FixList.aspx.cs" Inherits="ALSAREL.Site.WIS_pad.FixList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>返修单</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:GridPanel ID="gpTask" runat="server" Title="待派工返修单">
            <ext:Store ID="dpg" runat="server" OnReadData="BindData1">
                <ext:ModelField runat="server" Name="guid" />
                <ext:ModelField runat="server" Name="repaire_code" />
                <ext:ModelField runat="server" Name="source_batch_code" />
                <ext:ModelField runat="server" Name="bg_code" />
                <ext:ModelField runat="server" Name="pg_code" />
                <ext:ModelField runat="server" Name="process_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="pg_material_name" />
                <ext:ModelField runat="server" Name="repaire_num" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="repaire_code" Text="返修单号" />
            <ext:Column runat="server" DataIndex="source_batch_code" Text="批次" />
            <ext:Column runat="server" DataIndex="bg_code" Text="报工单号" />
            <ext:Column runat="server" DataIndex="pg_material_name" Text="物料" />
            <ext:Column runat="server" DataIndex="process_name" Text="不良工序" />
            <ext:Column runat="server" DataIndex="repaire_num" Text="返修数" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:Button runat="server" Text="派返工单" Handler="release()" />
        <ext:GridPanel ID="gpTaskSubmit" runat="server" Title="已派工返修单">
            <ext:Store ID="ypg" runat="server" OnReadData="BindData2">
                <ext:ModelField runat="server" Name="repaire_code" />
                <ext:ModelField runat="server" Name="source_batch_code" />
                <ext:ModelField runat="server" Name="new_batch_code" />
                <ext:ModelField runat="server" Name="process_name" />
                <ext:ModelField runat="server" Name="repaire_num" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="repaire_code" Text="返修单号" />
            <ext:Column runat="server" DataIndex="source_batch_code" Text="批次" />
            <ext:Column runat="server" DataIndex="new_batch_code" Text="返工批次" />
            <ext:Column runat="server" DataIndex="process_name" Text="不良工序" />
            <ext:Column runat="server" DataIndex="repaire_num" Text="返修数" />
            <ext:GridView ID="GridView4" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="../WIS/wis.js"></script>
    <script>
        function release() {
            var r = selectedRecord('gpTask'); if (!r) return;
            var d = {}; for (var k in r) d[k] = String(r[k]);
            App.direct.releaseTask(JSON.stringify(d)).then(function () { reload('dpg'); reload('ypg'); });
        }
    </script>
</body>
</html>
