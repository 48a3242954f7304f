<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RuleManage.aspx.cs" Inherits="ALSAREL.Site.QMS.RuleManage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>检验规则</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnPId" runat="server" />
        <ext:Hidden ID="hdnPIdName" runat="server" />
        <ext:Hidden ID="hdnParentId" runat="server" />
        <ext:Hidden ID="hdnPLevel" runat="server" />
        <ext:Hidden ID="hdnSectionId" runat="server" />
        <ext:Hidden ID="hdnRulePId" runat="server" />
        <ext:Hidden ID="hdnRelationId" runat="server" />
        <ext:Hidden ID="hdnAnalysisNewPageID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button runat="server" Text="添加分析（选中工序）" Handler="addAnalysis()" />
        <ext:Button runat="server" Text="移除分析（选中分析）" Handler="removeAnalysis()" />
        <ext:TreePanel ID="treeNodeConfigList" runat="server" Title="工段 / 工序 / 分析 / 规则" Listeners-ItemClick-Handler="onNode(record.data)">
            <ext:TreeStore ID="treeStore" runat="server" />
            <ext:Model ID="Model2" runat="server" />
            <ext:TreeColumn ID="TreeColumnP_ID_NAME" runat="server" Text="名称" DataIndex="P_ID_NAME" />
            <ext:Column ID="ColumnANALYSIS_ID" runat="server" Text="编号" DataIndex="ANALYSIS_ID" />
            <ext:Column ID="ColumnTYPE" runat="server" Text="类型" DataIndex="TYPE" />
            <ext:Column ID="ColumnUNIT" runat="server" Text="单位" DataIndex="UNIT" />
            <ext:Column ID="ColumnRULE" runat="server" Text="规则" DataIndex="RULE" />
            <ext:DirectEvent runat="server" Name="ItemClick" OnEvent="RowSelect" />
        </ext:TreePanel>
        <ext:Panel ID="pnlMenuDetail" runat="server" Title="规则" Hidden="true">
            <ext:FormPanel ID="fplDetail" runat="server">
                <ext:TextField ID="txtItemName" runat="server" FieldLabel="分析项" ReadOnly="true" />
                <ext:TextField ID="txtItemId" runat="server" FieldLabel="分析项ID" ReadOnly="true" />
                <ext:ComboBox ID="cbxItemType" runat="server" FieldLabel="类型" ReadOnly="true">
                    <ext:ListItem runat="server" Text="定量" Value="1" />
                    <ext:ListItem runat="server" Text="定性" Value="2" />
                </ext:ComboBox>
                <ext:TextField ID="txtItemUnit" runat="server" FieldLabel="单位" ReadOnly="true" />
                <ext:TextField ID="txtRule" runat="server" FieldLabel="规则" />
                <ext:Button runat="server" Text="输入限值" Handler="document.getElementById('winInputRule').style.display=''" />
                <ext:TextArea ID="txtRuleRemark" runat="server" FieldLabel="规则说明" />
                <ext:TextField ID="textRulePId" runat="server" FieldLabel="规则ID" ReadOnly="true" />
                <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            </ext:FormPanel>
        </ext:Panel>
        <ext:Window ID="winInputRule" runat="server" Title="限值" Hidden="true">
            <ext:FormPanel ID="fpnlRule" runat="server">
                <ext:ComboBox ID="cbxLowLimit" runat="server" FieldLabel="下限">
                    <ext:ListItem runat="server" Text="&gt;" Value="&gt;" />
                    <ext:ListItem runat="server" Text="&gt;=" Value="&gt;=" />
                </ext:ComboBox>
                <ext:NumberField ID="nfdLowLimit" runat="server" />
                <ext:ComboBox ID="cbxUpperLimit" runat="server" FieldLabel="上限">
                    <ext:ListItem runat="server" Text="&lt;" Value="&lt;" />
                    <ext:ListItem runat="server" Text="&lt;=" Value="&lt;=" />
                </ext:ComboBox>
                <ext:NumberField ID="nfdUpperLimit" runat="server" />
                <ext:Button ID="Button1" runat="server" Text="确定" OnDirectClick="btnSave_DirectClick" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script src="../BOM/Bom.js"></script>
    <script>
        var node = null;
        var fields = { hdnPId: 'P_ID', hdnPIdName: 'P_ID_NAME', hdnParentId: 'PARENT_ID', hdnPLevel: 'P_LEVEL', hdnSectionId: 'SECTION_ID', hdnRulePId: 'RULE_P_ID', hdnRelationId: 'RELATION_ID' };
        function reloadTree() { App.direct.RefreshMenu().then(function (j) { loadTree('treeNodeConfigList', j); }); }
        function afterPopup() { reloadTree(); }
        function onNode(n) {
            node = n;
            for (var id in fields) document.getElementById(id).value = n[fields[id]] == null ? '' : n[fields[id]];
            Ext.net.directEvent('treeNodeConfigList', 'ItemClick').then(function () { App.direct.RowSelectByRulePId(); });
        }
        function addAnalysis() { if (!node || node.P_LEVEL != '2') { alert('请选择工序'); return; } popup('RuleManageAdd.aspx?ProcessId=' + encodeURIComponent(node.P_ID) + '&ProcessName=' + encodeURIComponent(node.P_ID_NAME)); }
        function removeAnalysis() { if (!node || node.P_LEVEL != '3') { alert('请选择工序下的分析'); return; } App.direct.DelRuleByAnalysis(node.P_ID, node.PARENT_ID).then(reloadTree); }
    </script>
</body>
</html>
