<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="personList.aspx.cs" Inherits="ALSAREL.Site.WIS.personList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>选择人员</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="personid" runat="server" />
        <ext:Hidden ID="personListRegister" runat="server" />
        <ext:Hidden ID="hdnDepartment" runat="server" />
        <ext:TreePanel ID="treePanelDepart" runat="server" Title="部门"
            Listeners-ItemClick-Handler="document.forms[0].elements['hdnDepartment'].value = record.data.id; Ext.net.directEvent('personStore', 'Read');" />
        <ext:GridPanel ID="person" runat="server" Title="人员（双击选择）">
            <ext:Store ID="personStore" runat="server" OnReadData="Loaduserinfo"><ext:Model runat="server" IDProperty="USER_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="USER_NUM" Text="工号" />
            <ext:Column runat="server" DataIndex="USER_NAME" Text="姓名" />
            <ext:GridView ID="GridView" runat="server" />
        </ext:GridPanel>
    </form>
    <script>
        // 双击的人员交回打开本页的窗口（selectPerson），再关闭本窗口
        document.addEventListener('dblclick', function (e) {
            var tr = e.target.closest && e.target.closest('#person tr[data-record]');
            if (!tr) return;
            var r = JSON.parse(tr.dataset.record), opener = window.parent !== window ? window.parent : window.opener;
            document.forms[0].elements['personid'].value = r.USER_ID;
            if (opener && opener.selectPerson) opener.selectPerson(r.USER_ID, r.USER_NUM, r.USER_NAME);
            if (opener && opener.App && opener.App.topWindow) opener.App.topWindow.close();
        });
    </script>
</body>
</html>
