<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialProcess.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialProcess" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工序</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnl" runat="server" Title="工序">
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
                <ext:Model runat="server" IDProperty="PROCESS_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="PROCESS_ID" Text="工序ID" />
            <ext:Column runat="server" DataIndex="PROCESS_NAME" Text="工序名称" />
            <ext:Column runat="server" DataIndex="PROCESS_DSCR" Text="工序描述" />
            <ext:Column runat="server" DataIndex="PROCESS_TYPE" Text="工序类型" />
            <ext:Column runat="server" DataIndex="dept_name" Text="部门" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:GridView ID="GridView" runat="server" StripeRows="true" />
        </ext:GridPanel>
    </form>
    <script src="Bom.js"></script>
    <script>
        function afterPopup() { readStore('Store'); }
        function doAdd() { popup('MaterialProcessEdit.aspx'); }
        function doEdit() { var r = selectedRecords('gpnl'); if (r.length != 1) { alert('请选择一个工序'); return; } popup('MaterialProcessEdit.aspx?ProcessID=' + encodeURIComponent(r[0].PROCESS_ID)); }
        function doDelete() { var r = selectedRecords('gpnl'); if (r.length && confirm('确定删除选中的工序？')) App.direct.Delete(JSON.stringify(r)); }
    </script>
</body>
</html>
