<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NoticeHome.aspx.cs" Inherits="ALSAREL.Site.WIS_WPC.NoticeHome" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>我的通知</title></head>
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
        <ext:GridPanel ID="NoticeManageGrid" runat="server" Title="通知（双击记为已读）">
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
        <a href="Bglogin.aspx">返回</a>
    </form>
    <script>
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        function selectedRecords() { return [].map.call(document.querySelectorAll('tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        function readNotices() { Ext.net.directEvent('NoticeStoreHeadColumn', 'Read'); }
        window.addEventListener('load', readNotices);
        function showStatus(s) { document.forms[0].elements['hdnStatus'].value = s; readNotices(); }
        document.addEventListener('dblclick', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) App.direct.UpdateStatus(JSON.parse(tr.dataset.record).NOTICE_ID).then(readNotices); });
    </script>
</body>
</html>
