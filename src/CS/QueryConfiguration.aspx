<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QueryConfiguration.aspx.cs" Inherits="ALSAREL.Site.CS.QueryConfiguration" %>
<%@ Register Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>查询配置</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlQueryList" runat="server" Title="查询列表">
            <ext:Store ID="sreQueryList" runat="server" OnReadData="LoadQueryList">
                <ext:Model ID="mdlQueryList" runat="server" IDProperty="P_ID">
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="QUERY_ID" />
                    <ext:ModelField runat="server" Name="QUERY_NAME" />
                    <ext:ModelField runat="server" Name="QUERY_URL" />
                    <ext:ModelField runat="server" Name="REMARK" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="QUERY_ID" Text="查询标识" />
            <ext:Column runat="server" DataIndex="QUERY_NAME" Text="查询名称" />
            <ext:Column runat="server" DataIndex="QUERY_URL" Text="地址" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
        <ext:Button ID="btnNew" runat="server" Text="新增" Handler="document.getElementById('fplDetail').style.display=''; document.getElementById('hdnPID').value=''; ['QUERY_ID','QUERY_NAME','REMARK'].forEach(function (n) { document.getElementById(n + '_input').value = ''; });" />
        <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="var s=document.querySelector('#gpnlQueryList tr[data-record].x-selected'); if (s) { document.getElementById('fplDetail').style.display=''; var r=JSON.parse(s.dataset.record); document.getElementById('hdnPID').value=r.P_ID; ['QUERY_ID','QUERY_NAME','REMARK'].forEach(function (n) { document.getElementById(n + '_input').value = r[n] || ''; }); }" />
        <ext:Button ID="btnDelete" runat="server" Text="删除" Handler="var s=document.querySelector('#gpnlQueryList tr[data-record].x-selected')||document.querySelector('#gpnlQueryList tr[data-record]'); if (s) App.direct.DeleteQuery(JSON.parse(s.dataset.record).P_ID);" />
        <ext:Button ID="btnParaConfig" runat="server" Text="参数配置" Handler="var s=document.querySelector('#gpnlQueryList tr[data-record].x-selected'); if (s) window.open('QueryParaConfig.aspx?PID=' + encodeURIComponent(JSON.parse(s.dataset.record).P_ID));" />
        <ext:Button ID="btnPara" runat="server" Text="参数与预览" Handler="var s=document.querySelector('#gpnlQueryList tr[data-record].x-selected'); if (s) window.open('QueryPara.aspx?PID=' + encodeURIComponent(JSON.parse(s.dataset.record).P_ID));" />
        <ext:FormPanel ID="fplDetail" runat="server" Title="查询">
            <ext:Hidden ID="hdnPID" runat="server" />
            <ext:TextField ID="QUERY_ID" runat="server" FieldLabel="查询标识" />
            <ext:TextField ID="QUERY_NAME" runat="server" FieldLabel="查询名称" />
            <ext:TextField ID="REMARK" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson()" OnDirectClick="btnSave_Click" />
        </ext:FormPanel>
    </form>
    <script>
        function fillJson() {
            var o = {};
            ['QUERY_ID', 'QUERY_NAME', 'REMARK'].forEach(function (n) { o[n] = document.getElementById(n + '_input').value; });
            o.P_ID = document.getElementById('hdnPID').value;
            document.getElementById('hdnJson').value = JSON.stringify(o);
        }
        window.addEventListener('load', function () { Ext.net.directEvent('sreQueryList', 'Read'); });</script>
</body>
</html>        document.addEventListener('click', function (e) { var t = e.target.closest('tr[data-record]'); if (t) t.classList.toggle('x-selected'); });

