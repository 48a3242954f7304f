<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wms_OtherCkStorage.aspx.cs" Inherits="ALSAREL.Site.WMS.Wms_OtherCkStorage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>其他出库列表</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlCompleteStorageList" runat="server" Title="其他出库列表">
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
            <ext:Store ID="gpnckStorageList" runat="server" OnReadData="LoadCkStorageList">
                <ext:Model ID="mdlCkStorageList" runat="server" IDProperty="ck_id" />
                <ext:ModelField runat="server" Name="ck_id" />
                <ext:ModelField runat="server" Name="ckcode" />
                <ext:ModelField runat="server" Name="createtime" />
                <ext:ModelField runat="server" Name="create_name" />
                <ext:ModelField runat="server" Name="ly_username" />
                <ext:ModelField runat="server" Name="note" />
                <ext:ModelField runat="server" Name="status" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ckcode" Text="出库单号" />
            <ext:Column runat="server" DataIndex="createtime" Text="开单日期" />
            <ext:Column runat="server" DataIndex="create_name" Text="开单人" />
            <ext:Column runat="server" DataIndex="ly_username" Text="领用人" />
            <ext:Column runat="server" DataIndex="note" Text="备注" />
            <ext:Column runat="server" DataIndex="status" Text="状态（1 已确认）" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
        </ext:GridPanel>
    </form>
    <script>
        function reload() { return Ext.net.directEvent('gpnckStorageList', 'Read'); }
        function doAdd() { location.href = 'Wms_OtherCkStorageEdit.aspx?ck_id=0'; }
        function doEdit() { var r = one('gpnlCompleteStorageList'); if (r) location.href = (r.status == 1 ? 'Wms_CkStorageShow.aspx' : 'Wms_OtherCkStorageEdit.aspx') + '?ck_id=' + r.ck_id; }
        function doShow() { var r = one('gpnlCompleteStorageList'); if (r) location.href = 'Wms_CkStorageShow.aspx?ck_id=' + r.ck_id; }
        function doPrint() { var r = one('gpnlCompleteStorageList'); if (r) location.href = 'Wms_CkStoragePrint.aspx?ck_id=' + r.ck_id; }
        function doDelete() { var r = rows('gpnlCompleteStorageList'); if (r.length && confirm('确定删除所选出库单？')) App.direct.Delete(JSON.stringify(r)); }

    </script>
</body>
</html>
