<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FileDirectoryEdit.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.FileDirectoryEdit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>目录项维护</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnPID" runat="server" />
        <ext:Hidden ID="hdnFlag" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:TreePanel ID="tpnlFileDirectory" runat="server" Title="目录项" Listeners-ItemClick-Handler="edit(record.data);">
            <ext:TreeColumn ID="TreeColumn1" runat="server" Text="目录项名" DataIndex="text" />
            <ext:Column ID="Column1" runat="server" Text="目录项描述" DataIndex="ITEM_DSCR" />
        </ext:TreePanel>
        <ext:Panel ID="pnlDirectoryDetail" runat="server" Title="目录项">
            <ext:FormPanel ID="fplDirectoryDetail" runat="server">
                <ext:TextField ID="txtParentId" runat="server" FieldLabel="上级目录项" ReadOnly="true" />
                <ext:TextField ID="txtName" runat="server" FieldLabel="目录项名" />
                <ext:TextArea ID="txtDscr" runat="server" FieldLabel="目录项描述" />
                <ext:TextArea ID="txtRemark" runat="server" FieldLabel="备注" />
                <ext:Button ID="btnSave" runat="server" Text="保存" Handler="save();" />
                <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
            </ext:FormPanel>
        </ext:Panel>
    </form>
    <script>
        var cur = {};
        function val(id, v) { var i = document.getElementById(id + '_input'); if (v === undefined) return i.value; i.value = v == null ? '' : v; }
        function set(flag, n) { cur = n; document.getElementById('hdnFlag').value = flag; val('txtParentId', n.PARENT_ID); val('txtName', n.ITEM_NAME); val('txtDscr', n.ITEM_DSCR); val('txtRemark', n.REMARK); }
        function edit(n) { window.selNode = n; set('0', n); }
        function doAdd() { var n = window.selNode; if (!n) { alert('请先选择上级目录项'); return; } set('1', { PARENT_ID: n.id }); }
        function doEdit() { if (window.selNode) edit(window.selNode); else alert('请先选择目录项'); }
        function doDelete() { var n = window.selNode; if (n && confirm('确定删除目录项“' + n.text + '”？')) App.direct.DeleteDirectoryDetail(n.id).then(function (ok) { if (ok) location.reload(); else alert('根目录项和有下级的目录项不能删除'); }); }
        function save() {
            document.getElementById('hdnJson').value = JSON.stringify({ P_ID: cur.P_ID, PARENT_ID: val('txtParentId'), ITEM_NAME: val('txtName'), ITEM_DSCR: val('txtDscr'), REMARK: val('txtRemark'), SEQ_NO: cur.SEQ_NO || null, MODIFY_DATE: cur.MODIFY_DATE || null });
            App.direct.SaveDirectoryDetail().then(function (ok) { if (ok) App.direct.RefreshTree().then(function () { location.reload(); }); });
        }
    </script>
</body>
</html>
