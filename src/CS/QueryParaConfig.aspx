<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QueryParaConfig.aspx.cs" Inherits="ALSAREL.Site.CS.QueryParaConfig" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>查询参数配置</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnQueryId" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:GridPanel ID="gpnlInPara" runat="server" Title="入参">
            <ext:Store ID="sreInPara" runat="server" OnReadData="LoadInPara">
                <ext:Model runat="server" IDProperty="P_ID">
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="PARA_NAME" />
                    <ext:ModelField runat="server" Name="PARA_TYPE" />
                    <ext:ModelField runat="server" Name="DATASOURCE" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="P_ID" Text="参数" />
            <ext:Column runat="server" DataIndex="PARA_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="PARA_TYPE" Text="类型（0 数字 1 字符 2 选项 3 日期）" />
            <ext:Column runat="server" DataIndex="DATASOURCE" Text="数据源" />
        </ext:GridPanel>
        <ext:Button ID="btnInParaNew" runat="server" Text="新增入参" Handler="edit('In', null);" />
        <ext:Button ID="btnInParaEdit" runat="server" Text="编辑入参" Handler="edit('In', picked('gpnlInPara'));" />
        <ext:Button ID="btnInParaRemove" runat="server" Text="移除入参" Handler="var r=picked('gpnlInPara'); if (r) App.direct.DeleteInPara(r.P_ID);" />
        <ext:GridPanel ID="gpnlOutPara" runat="server" Title="出参">
            <ext:Store ID="sreOutPara" runat="server" OnReadData="LoadOutPara">
                <ext:Model runat="server" IDProperty="P_ID">
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="PARA_NAME" />
                    <ext:ModelField runat="server" Name="PARA_TYPE" />
                    <ext:ModelField runat="server" Name="DATASOURCE" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="P_ID" Text="参数" />
            <ext:Column runat="server" DataIndex="PARA_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="PARA_TYPE" Text="类型（4 表格）" />
            <ext:Column runat="server" DataIndex="DATASOURCE" Text="存储过程 PROC(:参数,...)" />
        </ext:GridPanel>
        <ext:Button ID="btnOutParaNew" runat="server" Text="新增出参" Handler="edit('Out', null);" />
        <ext:Button ID="btnOutParaEdit" runat="server" Text="编辑出参" Handler="edit('Out', picked('gpnlOutPara'));" />
        <ext:Button ID="btnOutParaRemove" runat="server" Text="移除出参" Handler="var r=picked('gpnlOutPara'); if (r) App.direct.DeleteOutPara(r.P_ID);" />
        <ext:Button ID="btnShowDisplay" runat="server" Text="显示配置与预览" Handler="Ext.net.directEvent('pnlDisplay', 'Activate');" />
        <ext:Panel ID="pnlDisplay" runat="server" Title="显示配置">
            <ext:DirectEvent runat="server" Name="Activate" OnEvent="pnlDisplay_Activate" />
            <ext:FormPanel ID="fpnlDisplay" runat="server">
                <ext:SelectBox ID="sbxLayout" runat="server" FieldLabel="布局">
                    <ext:ListItem runat="server" Text="列" Value="column" />
                    <ext:ListItem runat="server" Text="表单" Value="form" />
                    <ext:ListItem runat="server" Text="自动" Value="auto" />
                </ext:SelectBox>
                <ext:NumberField ID="nfdMargin" runat="server" FieldLabel="外边距" />
                <ext:NumberField ID="nfdPadding" runat="server" FieldLabel="内边距" />
                <ext:Button ID="btnSaveDisplay" runat="server" Text="保存显示" Handler="fillDisplay()" OnDirectClick="btnSaveDisplay_Click" />
            </ext:FormPanel>
            <ext:GridPanel ID="gpnlParaList" runat="server" Title="入参显示（点击数值修改）">
                <ext:Store ID="sreParaList" runat="server">
                    <ext:Model runat="server" IDProperty="P_ID">
                        <ext:ModelField runat="server" Name="P_ID" />
                        <ext:ModelField runat="server" Name="PARA_NAME" />
                        <ext:ModelField runat="server" Name="MARGIN" />
                        <ext:ModelField runat="server" Name="COLUMN_WIDTH" />
                        <ext:ModelField runat="server" Name="WIDTH" />
                    </ext:Model>
                </ext:Store>
                <ext:Column runat="server" DataIndex="PARA_NAME" Text="名称" />
                <ext:Column runat="server" DataIndex="MARGIN" Text="外边距" />
                <ext:Column runat="server" DataIndex="COLUMN_WIDTH" Text="列宽" />
                <ext:Column runat="server" DataIndex="WIDTH" Text="宽度" />
            </ext:GridPanel>
        </ext:Panel>
        <ext:Panel ID="pnlPreview" runat="server" Title="预览">
            <ext:FormPanel ID="fpnlPreview" runat="server" />
        </ext:Panel>
        <ext:Window ID="winEditor" runat="server" Title="参数" Hidden="true">
            <ext:FormPanel ID="fplDetail" runat="server">
                <ext:Hidden ID="hdnIO" runat="server" />
                <ext:TextField ID="P_ID" runat="server" FieldLabel="参数（新增时为空）" />
                <ext:TextField ID="PARA_NAME" runat="server" FieldLabel="名称" />
                <ext:TextField ID="PARA_TYPE" runat="server" FieldLabel="类型" />
                <ext:TextField ID="DATASOURCE" runat="server" FieldLabel="数据源" />
                <ext:Button ID="btnSave" runat="server" Text="保存" Handler="save()" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        var fields = ['P_ID', 'PARA_NAME', 'PARA_TYPE', 'DATASOURCE'];
        function picked(grid) {
            var s = document.querySelector('#' + grid + ' tr[data-record].x-selected');
            return s ? JSON.parse(s.dataset.record) : null;
        }
        function edit(io, r) {
            document.getElementById('winEditor').style.display = '';
            document.getElementById('hdnIO').value = io;
            fields.forEach(function (n) { document.getElementById(n + '_input').value = r ? (r[n] == null ? '' : r[n]) : ''; });
        }
        function save() {
            var o = {};
            fields.forEach(function (n) { o[n] = document.getElementById(n + '_input').value; });
            App.direct['Save' + document.getElementById('hdnIO').value + 'Para'](o.P_ID, o);
        }
        function fillDisplay() {
            document.getElementById('hdnJson').value = JSON.stringify({ LAYOUT: document.getElementById('sbxLayout_input').value,
                MARGIN: document.getElementById('nfdMargin_input').value, PADDING: document.getElementById('nfdPadding_input').value });
        }
        document.addEventListener('click', function (e) {
            var t = e.target.closest('tr[data-record]');
            if (!t) return;
            t.parentNode.querySelectorAll('tr.x-selected').forEach(function (x) { if (x != t) x.classList.remove('x-selected'); });
            t.classList.toggle('x-selected');
            var cell = e.target.closest('td'), index = cell ? cell.cellIndex : -1, names = ['PARA_NAME', 'MARGIN', 'COLUMN_WIDTH', 'WIDTH'];
            if (t.closest('#gpnlParaList') && index > 0) {
                var r = JSON.parse(t.dataset.record), v = prompt(names[index], r[names[index]] == null ? '' : r[names[index]]);
                if (v != null) App.direct.SaveEdit(r.P_ID, names[index], String(r[names[index]]), parseFloat(v), null);
            }
        });
        window.addEventListener('load', function () { Ext.net.directEvent('sreInPara', 'Read'); Ext.net.directEvent('sreOutPara', 'Read'); });
    </script>
</body>
</html>
