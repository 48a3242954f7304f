<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaultHazardClassManage.aspx.cs" Inherits="ALSAREL.Site.EAMS.Fault.FaultHazardClassManage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>故障隐患分类</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="rscmagFaultHazardClass" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <ext:Panel ID="pnlNorth" runat="server">
                <uc:wucButtonTools ID="buttonTools" runat="server" />
            </ext:Panel>
            <ext:TreePanel ID="treePanel" runat="server" Title="故障、隐患分类（拖动节点调整顺序或上级）" Listeners-ItemClick-Handler="window.selNode = record.data;">
                <ext:TreeStore ID="GroupListStore" runat="server" OnReadData="GroupListStore_ReadData" />
                <ext:TreeColumn ID="Column4" runat="server" Text="分类名称" DataIndex="text" />
                <ext:Column ID="Column2" runat="server" Text="分类编号" DataIndex="SORT_ID" />
                <ext:Column ID="Column5" runat="server" Text="分类描述" DataIndex="SORT_DSCR" />
                <ext:TreeView ID="TreeView1" runat="server" Listeners-Drop-Handler="var r = data.records[0].data; App.direct.ChangeSeq(r.id, overModel.data.id, dropPosition, r.PARENT_ID, +r.SEQ, +overModel.data.SEQ).then(refreshTree);" />
            </ext:TreePanel>
        </ext:Viewport>
    </form>
    <script src="../eams.js"></script>
    <script>
        function selected() { if (!window.selNode) alert('请先选择分类'); return window.selNode; }
        function refresh() { location.reload(); }
        function doAdd() { var n = selected(); if (n) popup('FaultHazardClassAdd.aspx?ID=' + encodeURIComponent(n.id) + '&NAME=' + encodeURIComponent(n.text)); }
        function doEdit() { var n = selected(); if (n) popup('FaultHazardClassEdit.aspx?ID=' + encodeURIComponent(n.id)); }
        function doDelete() { var n = selected(); if (n && confirm('确定删除分类“' + n.text + '”？')) App.direct.DeleteFaultySort(JSON.stringify([{ SORT_ID: n.id }])).then(refreshTree); }
    </script>
</body>
</html>
