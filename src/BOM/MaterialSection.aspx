<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialSection.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialSection" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>物料工段</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button runat="server" Text="新增工段" Handler="popup('MaterialSectionEdit.aspx')" />
        <ext:Button runat="server" Text="编辑" Handler="doEdit()" />
        <ext:Button runat="server" Text="添加工序" Handler="doAddProcess()" />
        <ext:Button runat="server" Text="删除勾选" Handler="App.direct.Delete().then(reloadTree)" />
        <ext:TreePanel ID="gpnl" runat="server" Title="物料工段" Listeners-ItemClick-Handler="onNode(record.data)">
            <ext:TreeStore ID="Store" runat="server" />
        </ext:TreePanel>
    </form>
    <script src="Bom.js"></script>
    <script>
        var sel = null;
        function onNode(d) { sel = d; }
        function reloadTree() { App.direct.RefreshMenu().then(function (j) { loadTree('gpnl', j); }); }
        function afterPopup() { reloadTree(); }
        // 工段节点编辑工段，工序节点编辑关系
        function doEdit() {
            if (!sel || sel.DEPTH == '0') { alert('请先选择工段或工序'); return; }
            popup(sel.DEPTH == '1' ? 'MaterialSectionEdit.aspx?SectionID=' + encodeURIComponent(sel.SECTION_ID) : 'SectionProcessRelationEdit.aspx?PID=' + encodeURIComponent(sel.P_ID));
        }
        function doAddProcess() {
            if (!sel || sel.DEPTH != '1') { alert('请先选择工段'); return; }
            popup('SectionProcessRelationEdit.aspx?SectionID=' + encodeURIComponent(sel.SECTION_ID));
        }
    </script>
</body>
</html>
