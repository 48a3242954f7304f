<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="News.aspx.cs" Inherits="ALSAREL.Site.Frame.PortalContent.News" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>通知公告</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:GridPanel ID="NoticeManageGrid" runat="server" Title="通知公告">
            <ext:Store ID="NoticeStoreHeadColumn" runat="server" OnReadData="NoticeStoreHeadColumn_ReadData">
                <ext:ModelField runat="server" Name="NOTICE_ID" />
                <ext:ModelField runat="server" Name="NOTICE_TITLE" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
                <ext:ModelField runat="server" Name="READ_NAME" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="NOTICE_TITLE" Text="标题" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="发布时间" />
            <ext:Column runat="server" DataIndex="READ_NAME" Text="状态" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:Button ID="btnDelete" runat="server" Text="删除选中" Handler="var r=[].map.call(document.querySelectorAll('tr.x-selected[data-record]'),function(t){return JSON.parse(t.dataset.record);});if(r.length)App.direct.DeleteNotice(JSON.stringify(r));" />
    </form>
    <script>
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        window.addEventListener('load', function () { Ext.net.directEvent('NoticeStoreHeadColumn', 'Read'); });
    </script>
</body>
</html>
