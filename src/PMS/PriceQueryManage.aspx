<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PriceQueryManage.aspx.cs" Inherits="ALSAREL.Site.PMS.PriceQueryManage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>采购询价</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidSubPageID" runat="server" />
        <ext:Hidden ID="hidBatchCode" runat="server" />
        <ext:Hidden ID="hidMaterialId" runat="server" />
        <input type="hidden" id="gpPriceQuery_selected" name="gpPriceQuery_selected" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpPriceQuery" runat="server" Title="未提交询价单（单击行选择）">
            <ext:Toolbar ID="Toolbar4" runat="server">
                <ext:Button ID="btnNew" runat="server" Text="新增" Handler="doAdd()" />
                <ext:Button ID="btnEditQuery" runat="server" Text="编辑" Handler="doEdit('PriceQueryManageDetail.aspx')" />
                <ext:Button ID="btnEditElneto" runat="server" Text="编辑（第三方）" Handler="doEdit('PriceQueryManageDetailElneto.aspx')" />
                <ext:Button ID="btnDeleteQuery" runat="server" Text="删除" Handler="doDelete()" />
                <ext:SelectBox ID="sbxBatchCode" runat="server" FieldLabel="计划批次" DisplayField="BATCH_CODE" ValueField="BATCH_CODE"
                    onchange="Ext.net.directEvent('sbxBatchCode', 'Select')">
                    <ext:Store ID="sreBatchCode" runat="server" AutoLoad="false">
                        <ext:ModelField runat="server" Name="BATCH_CODE" />
                    </ext:Store>
                    <ext:DirectEvent runat="server" Name="Select" OnEvent="sbxBatchCodeDirectChange" />
                </ext:SelectBox>
                <ext:SelectBox ID="sbxMaterial" runat="server" FieldLabel="物料" DisplayField="MATERIAL_NAME" ValueField="MATERIAL_ID"
                    onchange="Ext.net.directEvent('sbxMaterial', 'Select')">
                    <ext:Store ID="sreMaterial" runat="server" AutoLoad="false">
                        <ext:ModelField runat="server" Name="MATERIAL_ID" />
                        <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    </ext:Store>
                    <ext:DirectEvent runat="server" Name="Select" OnEvent="sbxMaterialDirectChange" />
                </ext:SelectBox>
                <ext:TextField ID="txtSpecId" runat="server" FieldLabel="规格" ReadOnly="true" />
                <ext:TextField ID="txtSpecName" runat="server" FieldLabel="材质" ReadOnly="true" />
            </ext:Toolbar>
            <ext:Store ID="srePriceQuery" runat="server" OnReadData="InitgpPriceQuery">
                <ext:Model ID="mdlPriceQuery" runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="DSCR" />
                <ext:ModelField runat="server" Name="INQUIRY_DATE" />
                <ext:ModelField runat="server" Name="NOTE" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DSCR" Text="询价名称" />
            <ext:Column runat="server" DataIndex="INQUIRY_DATE" Text="询价日期" />
            <ext:Column runat="server" DataIndex="NOTE" Text="说明" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="创建时间" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <ext:GridPanel ID="gpPriceQuerySubmit" runat="server" Title="已提交询价单">
            <ext:Toolbar ID="tbSubmit" runat="server">
                <ext:DateField ID="dfStart" runat="server" FieldLabel="询价日期从" />
                <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
                <ext:Button ID="Button1" runat="server" Text="查询" Handler="Ext.net.directEvent('srePriceQuerySubmit', 'Read')" />
                <ext:Button ID="btnView" runat="server" Text="查看" Handler="doView()" />
            </ext:Toolbar>
            <ext:Store ID="srePriceQuerySubmit" runat="server" OnReadData="InitgpPriceQuerySubmit">
                <ext:Model ID="mdlPriceQuerySubmit" runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="DSCR" />
                <ext:ModelField runat="server" Name="INQUIRY_DATE" />
                <ext:ModelField runat="server" Name="NOTE" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="DSCR" Text="询价名称" />
            <ext:Column runat="server" DataIndex="INQUIRY_DATE" Text="询价日期" />
            <ext:Column runat="server" DataIndex="NOTE" Text="说明" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="winPriceQuery" runat="server" Title="新增询价单" Hidden="true">
            <ext:FormPanel ID="RegistForm" runat="server">
                <ext:DateField ID="dfDate" runat="server" FieldLabel="询价日期" />
                <ext:TextArea ID="txtNote" runat="server" FieldLabel="说明" />
                <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnAdd_Click" />
                <ext:Button ID="btnCancel" runat="server" Text="取消" Handler="document.getElementById('winPriceQuery').style.display='none'" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('tr[data-record]');
            if (tr) { tr.classList.toggle('x-selected'); tr.style.background = tr.classList.contains('x-selected') ? '#dfe8f6' : ''; }
        });
        function rows(grid) { return [].map.call(document.querySelectorAll('#' + grid + ' tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        function one(grid) { var r = rows(grid); if (r.length != 1) { alert('请选择一条数据'); return null; } return r[0]; }
        function openQuery(page, r, isSubmit) {
            location.href = page + '?P_Id=' + encodeURIComponent(r.P_ID) + '&isSubmit=' + isSubmit + '&inquiryName=' + encodeURIComponent(r.DSCR || '')
                + '&batchCode=&ID=' + encodeURIComponent(document.getElementById('hidSubPageID').value);
        }
        function doAdd() { document.getElementById('winPriceQuery').style.display = ''; }
        function doEdit(page) { var r = one('gpPriceQuery'); if (r) openQuery(page || 'PriceQueryManageDetail.aspx', r, '0'); }
        function doView() { var r = one('gpPriceQuerySubmit'); if (r) openQuery('PriceQueryManageDetail.aspx', r, '1'); }
        function doDelete() {
            var ids = rows('gpPriceQuery').map(function (r) { return r.P_ID; });
            if (ids.length && confirm('确定删除所选询价单？')) { document.getElementById('gpPriceQuery_selected').value = ids.join(','); App.direct.Delete(); }
        }
    </script>
</body>
</html>
