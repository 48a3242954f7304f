<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AnalysisItem.aspx.cs" Inherits="ALSAREL.Site.QMS.AnalysisItem" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>分析项</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button runat="server" Text="新增" Handler="popup('AnalysisItemAdd.aspx')" />
        <ext:Button runat="server" Text="编辑" Handler="doEdit()" />
        <ext:Button runat="server" Text="删除" Handler="doDelete()" />
        <ext:GridPanel ID="gpnlItem" runat="server" Title="分析项">
            <ext:Store ID="srcItem" runat="server" OnReadData="InitItem">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ITEM_ID" Text="分析项ID" />
            <ext:Column runat="server" DataIndex="ITEM_NAME" Text="分析项名称" />
            <ext:Column runat="server" DataIndex="TYPE" Text="类型(1定量 2定性)" />
            <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
    </form>
    <script src="../BOM/Bom.js"></script>
    <script>
        function afterPopup() { readStore('srcItem'); }
        function doEdit() { var r = selectedRecords('gpnlItem'); if (r.length != 1) { alert('请选择一个分析项'); return; } popup('AnalysisItemEdit.aspx?itemP_ID=' + encodeURIComponent(r[0].P_ID)); }
        function doDelete() { var r = selectedRecords('gpnlItem'); if (!r.length) { alert('请选择分析项'); return; } if (confirm('确定删除？')) App.direct.DeleteAnalysisItem(JSON.stringify(r)); }
    </script>
</body>
</html>
