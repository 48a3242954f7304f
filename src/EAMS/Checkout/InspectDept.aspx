<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InspectDept.aspx.cs" Inherits="ALSAREL.Site.EAMS.Checkout.InspectDept" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>检验部门</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidInspectDeptNewPageID" runat="server" Text="InspectDeptEdit.aspx" />
        <ext:Hidden ID="hidJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlInspectDept" runat="server" Title="检验部门（点击行选中）">
            <ext:Store ID="srcInspectDept" runat="server" OnReadData="InitInspectDept">
                <ext:ModelField runat="server" Name="DEPT_ID" />
                <ext:ModelField runat="server" Name="DEPT_NAME" />
                <ext:ModelField runat="server" Name="DEPT_DSCR" />
                <ext:ModelField runat="server" Name="SEQ_NO" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="SEQ_NO" Text="顺序" />
            <ext:Column runat="server" DataIndex="DEPT_NAME" Text="部门名称" />
            <ext:Column runat="server" DataIndex="DEPT_DSCR" Text="描述" />
        </ext:GridPanel>
        <ext:Window ID="winInspectDept" runat="server" Title="新增检验部门" Hidden="true">
            <ext:FormPanel ID="fplInspectDept" runat="server">
                <ext:Hidden ID="hidDeptId" runat="server" />
                <ext:TextField ID="DEPT_NAME" runat="server" FieldLabel="部门名称" />
                <ext:TextField ID="DEPT_DSCR" runat="server" FieldLabel="描述" />
                <ext:Button ID="Button1" runat="server" Text="保存" OnDirectClick="SaveInspectDept_Click"
                    Handler="setField('hidJson', JSON.stringify({ DEPT_ID: field('hidDeptId'), DEPT_NAME: field('DEPT_NAME'), DEPT_DSCR: field('DEPT_DSCR') }))" />
                <ext:Button ID="Button2" runat="server" Text="取消" Handler="document.getElementById('winInspectDept').style.display = 'none'" />
            </ext:FormPanel>
        </ext:Window>
        <iframe id="popup" style="width:100%;height:300px;border:0;display:none"></iframe>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { document.forms[0].elements[id].value = v == null ? '' : v; }
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        function selectedRecords() { return [].map.call(document.querySelectorAll('tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; location.reload(); } };
        function doAdd() { ['hidDeptId', 'DEPT_NAME', 'DEPT_DSCR'].forEach(function (k) { setField(k, ''); }); document.getElementById('winInspectDept').style.display = ''; }
        function doEdit() { var r = selectedRecords(); if (r.length != 1) { alert('请选择一条数据'); return; } var f = document.getElementById('popup'); f.src = field('hidInspectDeptNewPageID') + '?InspectDeptId=' + encodeURIComponent(r[0].DEPT_ID); f.style.display = ''; }
        function doDelete() { var r = selectedRecords(); if (r.length && confirm('确定删除选中的检验部门？')) { setField('hidJson', JSON.stringify(r)); App.direct.DeleteInspectDept(); } }
    </script>
</body>
</html>
