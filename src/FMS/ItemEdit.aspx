<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ItemEdit.aspx.cs" Inherits="ALSAREL.Site.FMS.ItemEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>成本项参数</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnItemId" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:GridPanel ID="gpnlItemPara" runat="server" Title="参数">
            <ext:Store ID="sreItemPara" runat="server" OnReadData="LoadItemPara">
                <ext:Model runat="server" IDProperty="P_ID">
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="PARA_NAME" />
                    <ext:ModelField runat="server" Name="PARA_TYPE" />
                    <ext:ModelField runat="server" Name="DATASOURCE" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="PARA_NAME" Text="参数名称" />
            <ext:Column runat="server" DataIndex="PARA_TYPE" Text="类型" />
            <ext:Column runat="server" DataIndex="DATASOURCE" Text="数据源" />
        </ext:GridPanel>
        <ext:Button ID="btnNew" runat="server" Text="新增" Handler="showForm({})" />
        <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="var s=document.querySelector('#gpnlItemPara tr[data-record].x-selected'); if (s) showForm(JSON.parse(s.dataset.record));" />
        <ext:Window ID="winEditor" runat="server" Title="参数">
            <ext:FormPanel ID="fplDetail" runat="server">
                <ext:Hidden ID="hdnPID" runat="server" />
                <label>参数名称 <input id="PARA_NAME" type="text" /></label>
                <label>类型 <select id="PARA_TYPE"><option value="1">文本</option><option value="2">选项</option><option value="3">字段值</option><option value="4">固定值</option></select></label>
                <label>数据源 <input id="DATASOURCE" type="text" /></label>
                <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson()" OnDirectClick="btnSave_Click" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        var fields = ['PARA_NAME', 'PARA_TYPE', 'DATASOURCE'];
        function showForm(r) {
            document.getElementById('winEditor').style.display = '';
            document.getElementById('hdnPID').value = r.P_ID || '';
            fields.forEach(function (n) { document.getElementById(n).value = r[n] == null ? (n == 'PARA_TYPE' ? '1' : '') : r[n]; });
        }
        function fillJson() {
            var o = { P_ID: document.getElementById('hdnPID').value };
            fields.forEach(function (n) { o[n] = document.getElementById(n).value; });
            document.getElementById('hdnJson').value = JSON.stringify(o);
        }
        window.addEventListener('load', function () { Ext.net.directEvent('sreItemPara', 'Read'); });
        document.addEventListener('click', function (e) { var t = e.target.closest('tr[data-record]'); if (t) t.classList.toggle('x-selected'); });
    </script>
</body>
</html>
