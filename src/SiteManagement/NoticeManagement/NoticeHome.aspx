<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NoticeHome.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.NoticeManagement.NoticeHome" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>通知收件箱</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnStatus" runat="server" />
        <ext:Toolbar ID="tbStatus" runat="server">
            <ext:Button ID="btnALl" runat="server" Text="全部" Handler="showStatus('')" />
            <ext:Button ID="btnUnReaded" runat="server" Text="未读" Handler="showStatus('0')" />
            <ext:Button ID="btnReaded" runat="server" Text="已读" Handler="showStatus('1')" />
            <ext:Button ID="btnDelete" runat="server" Text="删除" Handler="var r = selectedRecords(); if (r.length > 0 && confirm('确定删除所选通知？')) App.direct.DeleteNotice(JSON.stringify(r)).then(readNotices);" />
        </ext:Toolbar>
        <ext:GridPanel ID="NoticeManageGrid" runat="server" Title="通知">
            <ext:Store ID="NoticeStoreHeadColumn" runat="server" OnReadData="NoticeStoreHeadColumn_ReadData">
                <ext:ModelField runat="server" Name="NOTICE_ID" />
                <ext:ModelField runat="server" Name="NOTICE_TITLE" />
                <ext:ModelField runat="server" Name="TYPE_NAME" />
                <ext:ModelField runat="server" Name="DEGREE_NAME" />
                <ext:ModelField runat="server" Name="CREATE_USER" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
                <ext:ModelField runat="server" Name="READ_NAME" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="NOTICE_TITLE" Text="标题" />
            <ext:Column runat="server" DataIndex="TYPE_NAME" Text="类型" />
            <ext:Column runat="server" DataIndex="DEGREE_NAME" Text="紧急程度" />
            <ext:Column runat="server" DataIndex="CREATE_USER" Text="发布人" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="发布时间" />
            <ext:Column runat="server" DataIndex="READ_NAME" Text="状态" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:500px;border:0;display:none"></iframe>
    </form>
    <script>
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        function selectedRecords() { return [].map.call(document.querySelectorAll('tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        function readNotices() { Ext.net.directEvent('NoticeStoreHeadColumn', 'Read'); }
        window.addEventListener('load', readNotices);
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; readNotices(); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
        function showStatus(s) { document.forms[0].elements['hdnStatus'].value = s; readNotices(); }
        // 双击打开通知，并记为已读
        document.addEventListener('dblclick', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (!tr) return; var id = JSON.parse(tr.dataset.record).NOTICE_ID; popup('NoticeScan.aspx?ID=' + encodeURIComponent(id)); App.direct.UpdateStatus(id).then(readNotices); });
    </script>
</body>
</html>
