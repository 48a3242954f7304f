<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RuleManageAdd.aspx.cs" Inherits="ALSAREL.Site.QMS.RuleManageAdd" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>添加分析</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnProcessId" runat="server" />
        <ext:Hidden ID="hdnProcessName" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlAnalysis" runat="server" Title="检验方案">
            <ext:Button runat="server" Text="添加到工序" Handler="App.direct.AddRuleWithAnalysis(JSON.stringify(selectedRecords('gpnlAnalysis')))" />
            <ext:Button runat="server" Text="查看分析项" Handler="showItems()" />
            <ext:Button runat="server" Text="关闭" Handler="closeSelf()" />
            <ext:Store ID="srcAnalysis" runat="server" OnReadData="InitAnalysis">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ANALYSIS_ID" Text="分析ID" />
            <ext:Column runat="server" DataIndex="ANALYSIS_NAME" Text="分析名称" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
        <div id="items"></div>
    </form>
    <script src="../BOM/Bom.js"></script>
    <script>
        // 行展开：分析的分析项
        function showItems() { var r = selectedRecords('gpnlAnalysis'); if (r.length != 1) { alert('请选择一个分析'); return; } App.direct.GetGrid({ id: r[0].P_ID }).then(function (html) { document.getElementById('items').innerHTML = html; }); }
    </script>
</body>
</html>
