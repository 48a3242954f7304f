<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AnalysisEdit.aspx.cs" Inherits="ALSAREL.Site.QMS.AnalysisEdit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>检验方案编辑</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidAnalysisPID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:FormPanel ID="fpnlAnalysis" runat="server" Title="检验方案">
            <ext:Panel ID="pnlAnalysis" runat="server">
                <ext:TextField ID="tfdAnalysisPId" runat="server" FieldLabel="P_ID" ReadOnly="true" />
                <ext:TextField ID="tfdAnalysisId" runat="server" FieldLabel="分析ID" />
                <ext:TextField ID="tfdAnalysisName" runat="server" FieldLabel="分析名称" />
                <ext:ComboBox ID="cbxAnalysisType" runat="server" FieldLabel="类型">
                    <ext:ListItem runat="server" Text="到货检验" Value="1" />
                    <ext:ListItem runat="server" Text="生产检验" Value="2" />
                </ext:ComboBox>
                <ext:TextArea ID="txtAnalysisRemark" runat="server" FieldLabel="备注" />
            </ext:Panel>
            <ext:Button runat="server" Text="保存" Handler="App.direct.SaveAnalysisAndItem()" />
            <ext:Button runat="server" Text="关闭" Handler="closeSelf()" />
        </ext:FormPanel>
        <ext:GridPanel ID="gpnlItemDetail" runat="server" Title="分析项">
            <ext:Button ID="btnAddItem" runat="server" Text="添加分析项" Handler="document.getElementById('winChoseItem').style.display=''" />
            <ext:Button ID="btnDeleteItem" runat="server" Text="移除分析项" Handler="removeItems()" />
            <ext:Store ID="sreItemDetail" runat="server" OnReadData="InitItemDetail" OnBeforeStoreChanged="SaveItemDetail">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ITEM_ID" Text="分析项ID" />
            <ext:Column runat="server" DataIndex="ITEM_NAME" Text="分析项名称" />
            <ext:Column runat="server" DataIndex="TYPE" Text="类型" />
            <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:CheckboxSelectionModel runat="server" />
        </ext:GridPanel>
        <ext:Window ID="winChoseItem" runat="server" Title="选择分析项" Hidden="true">
            <ext:GridPanel ID="gpnlChoseItem" runat="server">
                <ext:Button ID="btnSelectItem" runat="server" Text="确定" Handler="addItems()" />
                <ext:Store ID="sreChoseItem" runat="server" OnReadData="InitChoseItem">
                    <ext:Model runat="server" IDProperty="P_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="ITEM_ID" Text="分析项ID" />
                <ext:Column runat="server" DataIndex="ITEM_NAME" Text="分析项名称" />
                <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
                <ext:GridView ID="GridView4" runat="server" />
                <ext:CheckboxSelectionModel runat="server" />
            </ext:GridPanel>
        </ext:Window>
    </form>
    <script src="../BOM/Bom.js"></script>
    <script>
        function addItems() { var r = selectedRecords('gpnlChoseItem'); if (!r.length) { alert('请选择分析项'); return; } App.direct.AddRelationBetweenAnalysisAndItem(JSON.stringify(r)); }
        function removeItems() { var r = selectedRecords('gpnlItemDetail'); if (!r.length) { alert('请选择分析项'); return; } App.direct.DeleteRelation(JSON.stringify(r)); }
    </script>
</body>
</html>
