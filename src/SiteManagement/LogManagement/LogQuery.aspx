<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LogQuery.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.LogManagement.LogQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>日志查询</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdLogType" runat="server" />
        <ext:Toolbar ID="tbSearch" runat="server">
            <ext:DateField ID="dfStart" runat="server" FieldLabel="开始日期" />
            <ext:DateField ID="dfEnd" runat="server" FieldLabel="结束日期" />
            <ext:ComboBox ID="cbApp" runat="server" FieldLabel="日志来源" DisplayField="LOG_APP" ValueField="LOG_APP">
                <ext:Store ID="appStore" runat="server">
                    <ext:ModelField runat="server" Name="LOG_APP" />
                </ext:Store>
            </ext:ComboBox>
            <ext:DropDownField ID="ddfType" runat="server" FieldLabel="日志类型" Text="全部">
                <ext:TreePanel ID="logTypeTree" runat="server"
                    Listeners-ItemClick-Handler="document.forms[0].elements['hdLogType'].value = record.data.id; document.getElementById('ddfType_input').value = record.data.text;" />
            </ext:DropDownField>
            <ext:TextField ID="tfUser" runat="server" FieldLabel="用户" />
            <ext:Button ID="btnSearch" runat="server" Text="查询" OnDirectClick="btnSearch_DirectClick" />
        </ext:Toolbar>
        <ext:GridPanel ID="logGrid" runat="server" Title="系统日志">
            <ext:Store ID="logStore" runat="server" OnReadData="logStore_ReadData">
                <ext:ModelField runat="server" Name="LOG_ID" />
                <ext:ModelField runat="server" Name="LOG_DATE" />
                <ext:ModelField runat="server" Name="TYPE_NAME" />
                <ext:ModelField runat="server" Name="USER_NAME" />
                <ext:ModelField runat="server" Name="LOG_APP" />
                <ext:ModelField runat="server" Name="LOG_PAGE" />
                <ext:ModelField runat="server" Name="LOG_CONTENT" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="LOG_DATE" Text="时间" />
            <ext:Column runat="server" DataIndex="TYPE_NAME" Text="类型" />
            <ext:Column runat="server" DataIndex="USER_NAME" Text="用户" />
            <ext:Column runat="server" DataIndex="LOG_APP" Text="来源" />
            <ext:Column runat="server" DataIndex="LOG_PAGE" Text="页面" />
            <ext:Column runat="server" DataIndex="LOG_CONTENT" Text="内容" />
        </ext:GridPanel>
    </form>
    <script>
        window.addEventListener('load', function () { Ext.net.directEvent('logStore', 'Read'); });
    </script>
</body>
</html>
