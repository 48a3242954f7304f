<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Analysis.aspx.cs" Inherits="ALSAREL.Site.QMS.Analysis" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>检验方案</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidAnalysisNewPageID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button runat="server" Text="新增" Handler="popup('AnalysisEdit.aspx')" />
        <ext:Button runat="server" Text="编辑" Handler="doEdit()" />
        <ext:Button runat="server" Text="删除" Handler="doDelete()" />
        <ext:Button runat="server" Text="查看分析项" Handler="showItems()" />
        <ext:GridPanel ID="gpnlAnalysis" runat="server" Title="检验方案">
            <ext:Store ID="sreAnalysis" runat="server" OnReadData="InitAnalysis">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ANALYSIS_ID" Text="分析ID" />
            <ext:Column runat="server" DataIndex="ANALYSIS_NAME" Text="分析名称" />
            <ext:Column runat="server" DataIndex="ANALYSIS_TYPE" Text="类型(1到货 2生产)" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
        <div id="items"></div>
    </form>
    <script src="../BOM/Bom.js"></script>
    <script>
        function afterPopup() { readStore('sreAnalysis'); }
        function one() { var r = selectedRecords('gpnlAnalysis'); if (r.length != 1) { alert('请选择一个分析'); return null; } return r[0]; }
        function doEdit() { var r = one(); if (r) popup('AnalysisEdit.aspx?AnalysisPID=' + encodeURIComponent(r.P_ID)); }
        function doDelete() { var r = selectedRecords('gpnlAnalysis'); if (!r.length) { alert('请选择分析'); return; } if (confirm('确定删除？')) App.direct.DeleteAnalysis(JSON.stringify(r)); }
        // 行展开：分析的分析项
        function showItems() { var r = one(); if (r) App.direct.GetGrid({ id: r.P_ID }).then(function (html) { document.getElementById('items').innerHTML = html; }); }
    </script>
</body>
</html>
