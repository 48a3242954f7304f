<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InstrumentCustomPara.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.InstrumentCustomPara" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>计量器具参数</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnFlag" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnInstrumentClassification" runat="server" />
        <ext:TreePanel ID="tpnlInstrumentClassification" runat="server" Title="计量器具分类" Listeners-ItemClick-Handler="window.selNode=record.data;document.getElementById('hdnInstrumentClassification').value=record.data.id;Ext.net.directEvent('sreInstrumentPara', 'Read');" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlInstrumentPara" runat="server" Title="参数">
            <ext:Store ID="sreInstrumentPara" runat="server" OnReadData="LoadInstrumentPara">
            </ext:Store>
            <ext:Column runat="server" DataIndex="SORT_NAME" Text="分类" />
            <ext:Column runat="server" DataIndex="PARA_NAME" Text="参数名称" />
            <ext:Column runat="server" DataIndex="DATA_TYPE" Text="数据类型（0 数字 1 文本）" />
            <ext:Column runat="server" DataIndex="UNIT_NAME" Text="单位" />
        </ext:GridPanel>
        <ext:Window ID="pnlInstrumentParaDetail" runat="server" Title="参数" Hidden="true">
            <ext:FormPanel ID="fplInstrumentParaDetail" runat="server">
                <ext:Hidden ID="hdnParaId" runat="server" />
                <ext:Hidden ID="hdnSortId" runat="server" />
                <ext:TextField ID="tfdSortName" runat="server" FieldLabel="分类" ReadOnly="true" />
                <ext:TextField ID="tfdParaName" runat="server" FieldLabel="参数名称" />
                <ext:ComboBox ID="cbxDataType" runat="server" FieldLabel="数据类型">
                    <ext:ListItem runat="server" Text="数字" Value="0" />
                    <ext:ListItem runat="server" Text="文本" Value="1" />
                </ext:ComboBox>
                <ext:SelectBox ID="sbxUnit" runat="server" FieldLabel="单位" DisplayField="UNIT_NAME" ValueField="UNIT_ID">
                    <ext:Store ID="sreUnit" runat="server" OnReadData="LoadUnit" />
                </ext:SelectBox>
                <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson();" OnDirectClick="Save_Click" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        // 点击行选中/取消选中；selectedRecords() 取选中行的数据
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        function selectedRecords() { return [].map.call(document.querySelectorAll('tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        // 弹出页面（框架内），子页面以 window.parent.window.App.topWindow.close() 关闭
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; if (window.afterPopup) afterPopup(); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
    </script>
    <script>
        function v(id) { return document.getElementById(id + '_input') || document.getElementById(id); }
        function openPara(flag, p) {
            document.getElementById('hdnFlag').value = flag; document.getElementById('hdnParaId').value = p.PARA_ID || ''; document.getElementById('hdnSortId').value = p.SORT_ID;
            v('tfdSortName').value = p.SORT_NAME; v('tfdParaName').value = p.PARA_NAME || ''; v('cbxDataType').value = p.DATA_TYPE || '0'; v('sbxUnit').value = p.UNIT || '';
            document.getElementById('pnlInstrumentParaDetail').style.display = '';
        }
        function fillJson() { document.getElementById('hdnJson').value = JSON.stringify({ PARA_ID: document.getElementById('hdnParaId').value, SORT_ID: document.getElementById('hdnSortId').value, PARA_NAME: v('tfdParaName').value, DATA_TYPE: v('cbxDataType').value, UNIT: v('sbxUnit').value }); }
        function doAdd() { var n = window.selNode; if (!n) { alert('请先选择分类'); return; } openPara('0', { SORT_ID: n.id, SORT_NAME: n.text }); }
        function doEdit() { var r = selectedRecords(); if (r.length != 1) { alert('请选择一个参数'); return; } openPara('1', r[0]); }
    </script>
</body>
</html>
