<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderDetailStatus.aspx.cs" Inherits="ALSAREL.Site.MKM.OrderReceive.OrderDetailStatus" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>订单进度</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnOrderID" runat="server" />
        <ext:GridPanel ID="gpnlProductStatus" runat="server" Title="产品（点选一行查看进度）">
            <ext:Store ID="sreProductStatus" runat="server" OnReadData="BindOrderDetailStatus">
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="MATERIAL_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="产品编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="产品名称" />
            <ext:Column runat="server" DataIndex="MATERIAL_DSCR" Text="描述" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
        <div id="detailStatus"></div>
        <ext:GridPanel ID="gpnlAccessoryStatus" runat="server" Title="备件">
            <ext:Store ID="sreAccessoryStatus" runat="server" OnReadData="BindAccessoryStatus">
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                <ext:ModelField runat="server" Name="STATUS" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格型号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="STATUS" Text="发货状态(1 已下出货指示)" />
            <ext:GridView ID="GridView3" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar3" runat="server" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:400px;border:0;display:none"></iframe>
    </form>
    <script src="../mkm.js"></script>
    <script>
        // 点选产品：进度表格（GetDetailStatus 返回的表格）；点选进度行：流程图
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('tr[data-record]'); if (!tr) return;
            var r = JSON.parse(tr.dataset.record);
            if (tr.closest('#gpnlProductStatus')) App.direct.GetDetailStatus({ pid: r.P_ID }).then(function (html) { document.getElementById('detailStatus').innerHTML = html; });
            else if (tr.closest('#detailStatus')) ViewProcess(r);
        });
    </script>
</body>
</html>
