<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QueryPara.aspx.cs" Inherits="ALSAREL.Site.CS.QueryPara" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>查询参数</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnQueryId" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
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
            <ext:GridPanel ID="gpnlParaList" runat="server" Title="参数（点击数值修改）">
                <ext:Store ID="sreParaList" runat="server">
                    <ext:Model runat="server" IDProperty="P_ID">
                        <ext:ModelField runat="server" Name="P_ID" />
                        <ext:ModelField runat="server" Name="PARA_NAME" />
                        <ext:ModelField runat="server" Name="MARGIN" />
                        <ext:ModelField runat="server" Name="COLUMN_WIDTH" />
                        <ext:ModelField runat="server" Name="WIDTH" />
                        <ext:ModelField runat="server" Name="IO_TYPE" />
                        <ext:ModelField runat="server" Name="PARA_TYPE" />
                        <ext:ModelField runat="server" Name="DATASOURCE" />
                    </ext:Model>
                </ext:Store>
                <ext:Column runat="server" DataIndex="PARA_NAME" Text="名称" />
                <ext:Column runat="server" DataIndex="MARGIN" Text="外边距" />
                <ext:Column runat="server" DataIndex="COLUMN_WIDTH" Text="列宽" />
                <ext:Column runat="server" DataIndex="WIDTH" Text="宽度" />
                <ext:Column runat="server" DataIndex="IO_TYPE" Text="入参 0 / 出参 1" />
                <ext:Column runat="server" DataIndex="DATASOURCE" Text="数据源" />
            </ext:GridPanel>
            <ext:Button ID="btnNew" runat="server" Text="新增参数" Handler="edit(null);" />
            <ext:Button ID="btnEdit" runat="server" Text="编辑参数" Handler="edit(picked());" />
            <ext:Button ID="btnInParaRemove" runat="server" Text="移除参数" Handler="var r=picked(); if (r) App.direct.DeletePara(r.P_ID);" />
            <ext:FormPanel ID="fplDataSource" runat="server" Title="出参（表格）的存储过程">
                <ext:TextField ID="tfdOutPID" runat="server" FieldLabel="参数（新增时为空）" />
                <ext:TextField ID="tfdOutName" runat="server" FieldLabel="名称" />
                <ext:TextField ID="tfdOutSource" runat="server" FieldLabel="PROC(:参数,...)" />
                <ext:Button ID="btnSave" runat="server" Text="保存出参" Handler="App.direct.SavePara(v('tfdOutPID'), { PARA_NAME: v('tfdOutName'), PARA_TYPE: 4, DATASOURCE: v('tfdOutSource') });" />
            </ext:FormPanel>
        </ext:Panel>
        <ext:Panel ID="pnlPreview" runat="server" Title="预览" />
        <ext:Window ID="winEditor" runat="server" Title="参数" Hidden="true">
            <ext:FormPanel ID="fpnlDetail" runat="server">
                <ext:TextField ID="tfdPID" runat="server" FieldLabel="参数（新增时为空）" />
                <ext:TextField ID="tfdParaName" runat="server" FieldLabel="名称" />
                <ext:SelectBox ID="sbxIOType" runat="server" FieldLabel="入参/出参">
                    <ext:ListItem runat="server" Text="入参" Value="0" />
                    <ext:ListItem runat="server" Text="出参" Value="1" />
                </ext:SelectBox>
                <ext:SelectBox ID="sbxParaType" runat="server" FieldLabel="类型" ValueField="VALUE" DisplayField="TEXT">
                    <ext:Store ID="sreParaType" runat="server" OnReadData="ParaTypeRefresh" AutoLoad="false">
                        <ext:Model runat="server">
                            <ext:ModelField runat="server" Name="VALUE" />
                            <ext:ModelField runat="server" Name="TEXT" />
                        </ext:Model>
                    </ext:Store>
                </ext:SelectBox>
                <ext:TextField ID="tfdDataSource" runat="server" FieldLabel="数据源" />
                <ext:Button ID="btnSavePara" runat="server" Text="保存" Handler="fillDetail()" OnDirectClick="btnSavePara_Click" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function v(id) { return document.getElementById(id + '_input').value; }
        function picked() {
            var s = document.querySelector('#gpnlParaList tr[data-record].x-selected');
            return s ? JSON.parse(s.dataset.record) : null;
        }
        function edit(r) {
            document.getElementById('winEditor').style.display = '';
            [['tfdPID', 'P_ID'], ['tfdParaName', 'PARA_NAME'], ['tfdDataSource', 'DATASOURCE'], ['sbxIOType', 'IO_TYPE']].forEach(function (p) {
                document.getElementById(p[0] + '_input').value = r && r[p[1]] != null ? r[p[1]] : '';
            });
            Ext.net.directEvent('sreParaType', 'Read');
        }
        function fillDetail() {
            document.getElementById('hdnJson').value = JSON.stringify({ P_ID: v('tfdPID'), PARA_NAME: v('tfdParaName'), IO_TYPE: v('sbxIOType'),
                PARA_TYPE: v('sbxParaType'), DATASOURCE: v('tfdDataSource') });
        }
        function fillDisplay() {
            document.getElementById('hdnJson').value = JSON.stringify({ LAYOUT: v('sbxLayout'), MARGIN: v('nfdMargin'), PADDING: v('nfdPadding') });
        }
        window.addEventListener('load', function () {
            document.getElementById('sbxIOType_input').addEventListener('change', function () { Ext.net.directEvent('sreParaType', 'Read'); });
        });
        document.addEventListener('click', function (e) {
            var t = e.target.closest('tr[data-record]');
            if (!t) return;
            t.parentNode.querySelectorAll('tr.x-selected').forEach(function (x) { if (x != t) x.classList.remove('x-selected'); });
            t.classList.toggle('x-selected');
            var cell = e.target.closest('td'), index = cell ? cell.cellIndex : -1, names = ['PARA_NAME', 'MARGIN', 'COLUMN_WIDTH', 'WIDTH'];
            if (index > 0 && index < 4) {
                var r = JSON.parse(t.dataset.record), n = prompt(names[index], r[names[index]] == null ? '' : r[names[index]]);
                if (n != null) App.direct.SaveEdit(r.P_ID, names[index], String(r[names[index]]), parseFloat(n), null);
            }
        });
    </script>
</body>
</html>
