<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProcessRegisterDetail.aspx.cs" Inherits="ALSAREL.Site.MMS.ProcessRegisterDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工序登记</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnId" runat="server" />
        <ext:FormPanel ID="fpnlAdd" runat="server" Title="登记">
            <ext:NumberField ID="tfdTime" runat="server" FieldLabel="工时(h)" />
            <ext:ComboBox ID="cbxStatus" runat="server" FieldLabel="工序状态">
                <ext:ListItem runat="server" Text="进行中" Value="0" />
                <ext:ListItem runat="server" Text="完成" Value="1" />
            </ext:ComboBox>
            <ext:TextArea ID="tarContent" runat="server" FieldLabel="登记内容" />
            <ext:Button ID="btnRegister" runat="server" Text="登记" Handler="App.direct.RegsiterProcess().then(function(){Ext.net.directEvent('sreProcess','Read');})" />
            <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
        <ext:GridPanel ID="gpnlProcess" runat="server" Title="登记记录（点击行删除）">
            <ext:Store ID="sreProcess" runat="server" OnReadData="sreProcess_ReadData">
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="REGISTER_DATE" />
                <ext:ModelField runat="server" Name="REGISTER_USER" />
                <ext:ModelField runat="server" Name="REGISTER_CONTENT" />
                <ext:ModelField runat="server" Name="STATUS" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="REGISTER_DATE" Text="时间" />
            <ext:Column runat="server" DataIndex="REGISTER_USER" Text="登记人" />
            <ext:Column runat="server" DataIndex="REGISTER_CONTENT" Text="内容" />
            <ext:Column runat="server" DataIndex="STATUS" Text="完成(1)" />
        </ext:GridPanel>
    </form>
    <script>
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlProcess tr[data-record]');
            if (tr && confirm('删除这条登记？')) App.direct.DeleteRegister(JSON.parse(tr.dataset.record).P_ID);
        });
    </script>
</body>
</html>
