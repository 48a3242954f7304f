<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wms_OtherRkStorage.aspx.cs" Inherits="ALSAREL.Site.WMS.Wms_OtherRkStorage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>其他入库列表</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlCompleteStorageList" runat="server" Title="其他入库列表">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfStart" runat="server" FieldLabel="开单日期从" />
                <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
                <ext:Button runat="server" Text="查询" Handler="reload()" />
                <ext:Button runat="server" Text="新增" Handler="doAdd()" />
                <ext:Button runat="server" Text="编辑" Handler="doEdit()" />
                <ext:Button runat="server" Text="查看" Handler="doShow()" />
                <ext:Button runat="server" Text="删除" Handler="doDelete()" />
                <ext:Button runat="server" Text="打印" Handler="doPrint()" />
            </ext:Toolbar>
            <ext:Store ID="gpnrkStorageList" runat="server" OnReadData="LoadRkStorageList">
                <ext:Model ID="mdlRkStorageList" runat="server" IDProperty="rk_id" />
                <ext:ModelField runat="server" Name="rk_id" />
                <ext:ModelField runat="server" Name="rkcode" />
                <ext:ModelField runat="server" Name="createtime" />
                <ext:ModelField runat="server" Name="create_name" />
                <ext:ModelField runat="server" Name="note" />
                <ext:ModelField runat="server" Name="status" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="rkcode" Text="入库单号" />
            <ext:Column runat="server" DataIndex="createtime" Text="开单日期" />
            <ext:Column runat="server" DataIndex="create_name" Text="开单人" />
            <ext:Column runat="server" DataIndex="note" Text="备注" />
            <ext:Column runat="server" DataIndex="status" Text="状态（1 已确认）" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
        </ext:GridPanel>
    </form>
    <script>
        function reload() { return Ext.net.directEvent('gpnrkStorageList', 'Read'); }
        var type = function () { return val('hdtype') || '4'; };
        function doAdd() { location.href = 'Wms_OtherRkStorageEdit.aspx?rkcode=0&rktype=' + type(); }
        function doEdit() { var r = one('gpnlCompleteStorageList'); if (r) location.href = r.status == 1 ? 'Wms_RkStorageShow.aspx?rkcode=' + encodeURIComponent(r.rkcode) : 'Wms_OtherRkStorageEdit.aspx?rktype=' + type() + '&rkcode=' + encodeURIComponent(r.rkcode); }
        function doShow() { var r = one('gpnlCompleteStorageList'); if (r) location.href = 'Wms_RkStorageShow.aspx?rkcode=' + encodeURIComponent(r.rkcode); }
        function doPrint() { var r = one('gpnlCompleteStorageList'); if (r) location.href = 'Wms_RkStoragePrint.aspx?rk_code=' + encodeURIComponent(r.rkcode) + '&rk_id=' + r.rk_id; }
        function doDelete() { var r = one('gpnlCompleteStorageList'); if (r && confirm('确定删除该入库单？')) App.direct.DeleteStorage(r.rk_id).then(reload); }

    </script>
</body>
</html>
