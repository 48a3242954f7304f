<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProductStorage.aspx.cs" Inherits="ALSAREL.Site.WMS.ProductStorage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>生产任务入库</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlNeedStorageList" runat="server" Title="待入库（单击选择）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="入库" Handler="save()" />
            </ext:Toolbar>
            <ext:Store ID="sreNeedStorageList" runat="server" OnReadData="LoadNeedStorageList">
                <ext:Model ID="mdlNeedStorageList" runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="ITEM_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="ORDER_NUM" />
                <ext:ModelField runat="server" Name="STORAGE_NUM" />
                <ext:ModelField runat="server" Name="REMARK" />
                <ext:ModelField runat="server" Name="SEQ_NO" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="任务号" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="ITEM_ID" Text="批次号" />
            <ext:Column runat="server" DataIndex="ORDER_NUM" Text="任务数量" />
            <ext:Column runat="server" DataIndex="STORAGE_NUM" Text="入库数量" />
            <ext:Column runat="server" DataIndex="SEQ_NO" Text="顺序" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpnlCompleteStorageList" runat="server" Title="已入库（单击选择）">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfStart" runat="server" FieldLabel="入库日期从" />
                <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
                <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('sreCompleteStorageList', 'Read')" />
                <ext:Button runat="server" Text="撤销入库" Handler="cancel()" />
            </ext:Toolbar>
            <ext:Store ID="sreCompleteStorageList" runat="server" OnReadData="LoadCompleteStorageList">
                <ext:Model ID="mdlCompleteStorageList" runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="STORAGE_NUM" />
                <ext:ModelField runat="server" Name="STORAGE_DATE" />
                <ext:ModelField runat="server" Name="create_user_name" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="任务号" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="STORAGE_NUM" Text="入库数量" />
            <ext:Column runat="server" DataIndex="STORAGE_DATE" Text="入库日期" />
            <ext:Column runat="server" DataIndex="create_user_name" Text="入库人" />
        </ext:GridPanel>
    </form>
    <script>
        function reloadAll() { Ext.net.directEvent('sreNeedStorageList', 'Read'); Ext.net.directEvent('sreCompleteStorageList', 'Read'); }
        function save() { var r = rows('gpnlNeedStorageList'); if (!r.length) { alert('请选择待入库的任务'); return; } setVal('hidJson', JSON.stringify(r)); App.direct.SaveStorageInfo().then(reloadAll); }
        function cancel() { var r = rows('gpnlCompleteStorageList'); if (!r.length) { alert('请选择已入库的记录'); return; } setVal('hidJson', JSON.stringify(r)); App.direct.CancelStorageInfo().then(reloadAll); }
    </script>
</body>
</html>
