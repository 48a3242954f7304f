<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LubricationManagement.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.LubricationManagement" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>油品管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="rscmagLubricate" runat="server" />
        <ext:Viewport ID="viewLubricate" runat="server">
            <ext:Panel ID="pnlNorth" runat="server">
                <uc:wucButtonTools ID="buttonTools" runat="server" />
            </ext:Panel>
            <ext:GridPanel ID="gplLubricate" runat="server" Title="油品（点击行选中）">
                <ext:Store ID="storeLubricate" runat="server" OnReadData="storeLubricate_ReadData" />
                <ext:Column runat="server" DataIndex="OIL_ID" Text="油品编号" />
                <ext:Column runat="server" DataIndex="OIL_NAME" Text="油品名称" />
                <ext:Column runat="server" DataIndex="OIL_RANK" Text="牌号" />
                <ext:Column runat="server" DataIndex="OIL_SPEC" Text="规格" />
                <ext:Column runat="server" DataIndex="MANUFACTURER" Text="生产厂家" />
                <ext:Column runat="server" DataIndex="OIL_PRICE" Text="价格" />
            </ext:GridPanel>
        </ext:Viewport>
        <iframe id="popup" style="width:100%;height:560px;border:0;display:none"></iframe>
    </form>
    <script>
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        function selectedRecords() { return [].map.call(document.querySelectorAll('tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; Ext.net.directEvent('storeLubricate', 'Read'); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
        function doAdd() { popup('LubricationManageAddPage.aspx'); }
        function doEdit() { var r = selectedRecords(); if (r.length != 1) { alert('请选择一条数据'); return; } popup('LubricationManageEditPage.aspx?OIL_ID=' + encodeURIComponent(r[0].OIL_ID)); }
        function doDelete() { var r = selectedRecords(); if (r.length && confirm('确定删除选中的油品？')) App.direct.Delete(JSON.stringify(r)).then(function () { Ext.net.directEvent('storeLubricate', 'Read'); }); }
    </script>
</body>
</html>
