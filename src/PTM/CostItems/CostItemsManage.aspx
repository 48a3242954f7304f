<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CostItemsManage.aspx.cs" Inherits="ALSAREL.Site.PTM.CostItems.CostItemsManage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>费用项目</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <uc:wucButtonTools ID="buttonTools" runat="server" />
            <ext:GridPanel ID="GridPanel1" runat="server" Title="费用项目">
                <ext:Store ID="storeLoadCostItme" runat="server" OnReadData="storeLoadCostItme_ReadData">
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="PARENT_ITEM_ID" />
                    <ext:ModelField runat="server" Name="ITEM_ID" />
                    <ext:ModelField runat="server" Name="ITEM_NAME" />
                    <ext:ModelField runat="server" Name="SEQ_NO" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="ITEM_ID" Text="项目编码" />
                <ext:Column runat="server" DataIndex="ITEM_NAME" Text="项目名称" />
                <ext:Column runat="server" DataIndex="PARENT_ITEM_ID" Text="上级项目" />
                <ext:Column runat="server" DataIndex="SEQ_NO" Text="序号" />
                <ext:RowSelectionModel runat="server" Mode="Single" />
            </ext:GridPanel>
            <ext:Window ID="Window1" runat="server" Title="添加费用项目" Hidden="true">
                <ext:TextField ID="txtItemId" runat="server" FieldLabel="项目编码" />
                <ext:TextField ID="txtParentItemId" runat="server" FieldLabel="上级项目" />
                <ext:TextField ID="txtItemName" runat="server" FieldLabel="项目名称" />
                <ext:TextField ID="txtSeq" runat="server" FieldLabel="序号" />
                <ext:Button ID="Save" runat="server" Text="保存" OnDirectClick="Save_Click" />
                <ext:Button ID="Cancel" runat="server" Text="取消" Handler="document.getElementById('Window1').style.display='none'; readStore('storeLoadCostItme')" />
            </ext:Window>
        </ext:Viewport>
        <iframe id="popup" style="width:100%;height:300px;border:0;display:none"></iframe>
    </form>
    <script src="../../MKM/mkm.js"></script>
    <script>
        function onPopupClosed() { readStore('storeLoadCostItme'); }
        function doAdd() { App.direct.AddWindow(); }
        function doEdit() { var r = selectedOne('GridPanel1', '请选择一个费用项目'); if (r) popup('EditCostItems.aspx?P_ID=' + encodeURIComponent(r.P_ID)); }
        function doDelete() { var r = selectedOne('GridPanel1', '请选择一个费用项目'); if (r && confirm('确定删除？')) App.direct.DelCostItem(JSON.stringify(r.P_ID)); }
    </script>
</body>
</html>
