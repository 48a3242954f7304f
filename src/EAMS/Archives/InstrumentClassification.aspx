<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InstrumentClassification.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.InstrumentClassification" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>计量器具分类</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnFlag" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:TreePanel ID="tpnlInstrumentClassification" runat="server" Title="计量器具分类" Listeners-ItemClick-Handler="edit(record.data);">
            <ext:TreeColumn ID="TreeColumn1" runat="server" Text="分类名称" DataIndex="text" />
            <ext:Column ID="Column1" runat="server" Text="分类编码" DataIndex="SORT_ID" />
            <ext:Column ID="Column2" runat="server" Text="分类描述" DataIndex="SORT_DSCR" />
        </ext:TreePanel>
        <ext:Panel ID="pnlClassificationDetail" runat="server" Title="分类信息">
            <ext:FormPanel ID="fplClassificationDetail" runat="server">
                <ext:TextField ID="txtParentId" runat="server" FieldLabel="父分类编码" ReadOnly="true" />
                <ext:TextField ID="txtSortId" runat="server" FieldLabel="分类编码" />
                <ext:TextField ID="txtSortName" runat="server" FieldLabel="分类名称" />
                <ext:TextArea ID="txtSortDscr" runat="server" FieldLabel="分类描述" />
                <ext:TextArea ID="txtRemark" runat="server" FieldLabel="备注" />
                <ext:Button ID="btnSave" runat="server" Text="保存" Handler="save();" />
            </ext:FormPanel>
        </ext:Panel>
    </form>
    <script>
        var modifyDate = null;
        function val(id, v) { var i = document.getElementById(id + '_input'); if (v === undefined) return i.value; i.value = v == null ? '' : v; }
        function set(flag, parentId, n) { document.getElementById('hdnFlag').value = flag; val('txtParentId', parentId); val('txtSortId', n.SORT_ID); val('txtSortName', n.SORT_NAME); val('txtSortDscr', n.SORT_DSCR); val('txtRemark', n.REMARK); document.getElementById('txtSortId_input').readOnly = flag != '1'; }
        function edit(n) { window.selNode = n; modifyDate = n.MODIFY_DATE || null; set('0', n.PARENT_ID, n); }
        function doAdd() { var n = window.selNode; if (!n) { alert('请先选择上级分类'); return; } modifyDate = null; set('1', n.id, {}); }
        function doEdit() { if (window.selNode) edit(window.selNode); else alert('请先选择分类'); }
        function doDelete() { var n = window.selNode; if (n && confirm('确定删除分类“' + n.text + '”？')) App.direct.DeleteDeviceClassification(n.id).then(function (ok) { if (ok) location.reload(); else alert('有下级分类、台账或参数的分类不能删除'); }); }
        function save() {
            document.getElementById('hdnJson').value = JSON.stringify({ PARENT_ID: val('txtParentId'), SORT_ID: val('txtSortId'), SORT_NAME: val('txtSortName'), SORT_DSCR: val('txtSortDscr'), REMARK: val('txtRemark'), MODIFY_DATE: modifyDate });
            App.direct.SaveDeviceClassification().then(function (ok) { if (ok) App.direct.RefreshTree().then(function () { location.reload(); }); });
        }
    </script>
</body>
</html>
