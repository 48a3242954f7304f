<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GettingMaterialRecord.aspx.cs" Inherits="ALSAREL.Site.WMS.GettingMaterialRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>领退记录</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager runat="server" />
        <ext:Hidden ID="parent_guid" runat="server" />
        <ext:Hidden ID="pg_num" runat="server" />
        <ext:Hidden ID="personid" runat="server" />
        <ext:GridPanel ID="gpnl" runat="server" Title="领料出库与退料入库（单击选择）">
            <ext:Store ID="store" runat="server" OnReadData="loadData">
                <ext:Model runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="rkcode" />
                <ext:ModelField runat="server" Name="kind" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="num" />
                <ext:ModelField runat="server" Name="record_date" />
                <ext:ModelField runat="server" Name="create_user_name" />
                <ext:ModelField runat="server" Name="SYNC_STATUS" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="rkcode" Text="WMS 单号" />
            <ext:Column runat="server" DataIndex="kind" Text="类别" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="num" Text="数量" />
            <ext:Column runat="server" DataIndex="record_date" Text="日期" />
            <ext:Column runat="server" DataIndex="create_user_name" Text="操作人" />
            <ext:Column runat="server" DataIndex="SYNC_STATUS" Text="下发WMS（2 成功 -1 失败）" />
            <ext:GridView ID="GridView" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar" runat="server" />
        </ext:GridPanel>
        <ext:FormPanel ID="FormPanel2" runat="server">
            <button type="button" onclick="cancelOrder()">撤回 WMS 单据</button>
            <ext:Button ID="CanelSave" runat="server" Text="返回" Handler="location.href='GettingMaterial.aspx'" />
        </ext:FormPanel>
    </form>
    <script>
        function cancelOrder() {
            var r = one('gpnl');
            if (r && r.rkcode && confirm('撤回 WMS 中的单据 ' + r.rkcode + '？')) App.direct.setComplete(r.rkcode).then(function (n) { alert(n > 0 ? '已撤回' : '撤回失败'); });
        }
    </script>
</body>
</html>
