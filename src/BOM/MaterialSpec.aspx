<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialSpec.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialSpec" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>物料规格</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button runat="server" Text="新增规格" Handler="doAdd()" />
        <ext:Button runat="server" Text="编辑规格" Handler="doEdit()" />
        <ext:Button runat="server" Text="删除规格" Handler="doDelete()" />
        <ext:GridPanel ID="gpnl" runat="server" Title="物料规格">
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="SPEC_ID" Text="规格ID" />
            <ext:Column runat="server" DataIndex="SPEC_NAME" Text="规格名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格描述" />
            <ext:Column runat="server" DataIndex="SEQ_NO" Text="排序号" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:GridView ID="GridView" runat="server" StripeRows="true" />
        </ext:GridPanel>
    </form>
    <script src="Bom.js"></script>
    <script>
        var materialId = new URLSearchParams(location.search).get('MaterialID') || '';
        function afterPopup() { readStore('Store'); }
        function doAdd() { popup('MaterialSpecEdit.aspx?MaterialID=' + encodeURIComponent(materialId)); }
        function doEdit() { var r = selectedRecords('gpnl'); if (r.length != 1) { alert('请选择一个规格'); return; } popup('MaterialSpecEdit.aspx?PID=' + encodeURIComponent(r[0].P_ID)); }
        function doDelete() { var r = selectedRecords('gpnl'); if (r.length && confirm('确定删除选中的规格？')) App.direct.Delete(JSON.stringify(r)); }
    </script>
</body>
</html>
