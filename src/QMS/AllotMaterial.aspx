<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AllotMaterial.aspx.cs" Inherits="ALSAREL.Site.QMS.AllotMaterial" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>质检站分配</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnNewPageID" runat="server" />
        <ext:Hidden ID="hdnChosePostion" runat="server" />
        <ext:TreePanel ID="tpnlPosition" runat="server" Title="质检站（点选）" Listeners-ItemClick-Handler="onNode(record.data)" />
        <ext:TabPanel ID="tpnlInfo" runat="server">
            <ext:GridPanel ID="gpnlMaterial" runat="server" Title="负责的物料分类">
                <ext:Button ID="btnAddPlan" runat="server" Text="分配物料分类" Handler="allot('AllotMaterialEdit.aspx')" />
                <ext:Button ID="btnDeletePlan" runat="server" Text="移除" Handler="remove('gpnlMaterial', 'DeleteMaterialClick')" />
                <ext:Store ID="sreMaterial" runat="server" OnReadData="sreMaterial_ReadData">
                    <ext:Model runat="server" IDProperty="MATERIAL_SORT" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="MATERIAL_SORT" Text="分类ID" />
                <ext:Column runat="server" DataIndex="MATERIAL_SORT_DSCR" Text="分类名称" />
                <ext:Column runat="server" DataIndex="MATERIAL_DSCR" Text="分类描述" />
                <ext:GridView ID="GridView" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="gpnlProcess" runat="server" Title="负责的工序">
                <ext:Button ID="Button1" runat="server" Text="分配工序" Handler="allot('AllotProcessEdit.aspx')" />
                <ext:Button ID="Button2" runat="server" Text="移除" Handler="remove('gpnlProcess', 'DeleteProcessClick')" />
                <ext:Store ID="sreProcess" runat="server" OnReadData="sreProcess_ReadData">
                    <ext:Model runat="server" IDProperty="PROCESS_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="PROCESS_ID" Text="工序ID" />
                <ext:Column runat="server" DataIndex="PROCESS_NAME" Text="工序名称" />
                <ext:Column runat="server" DataIndex="PROCESS_DSCR" Text="工序描述" />
                <ext:Column runat="server" DataIndex="dept_name" Text="部门" />
                <ext:GridView ID="GridView1" runat="server" />
                <ext:GroupingSummary ID="GroupingSummary1" runat="server" />
            </ext:GridPanel>
        </ext:TabPanel>
    </form>
    <script src="../BOM/Bom.js"></script>
    <script src="../MMS/mms.js"></script>
    <script>
        function reload() { readStore('sreMaterial'); readStore('sreProcess'); }
        function afterPopup() { reload(); }
        function onNode(n) { if (!n.P_ID) return; setSelected('tpnlPosition', n); document.getElementById('hdnChosePostion').value = n.P_ID; reload(); }
        function allot(page) { var p = val('hdnChosePostion'); if (!p) { alert('请先选择质检站'); return; } popup(page + '?ChosePostion=' + encodeURIComponent(p)); }
        function remove(grid, method) { App.direct[method](JSON.stringify(selectedRecords(grid))); }
    </script>
</body>
</html>
