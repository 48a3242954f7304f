<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ButtonList.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.MenuManagement.ButtonList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>菜单的页面按钮</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidMenuId" runat="server" />
        <ext:Hidden ID="hidSeq" runat="server" />
        <ext:GridPanel ID="gridToBeSelected" runat="server" Title="待选按钮（点击挂接）">
            <ext:Store ID="Store1" runat="server">
                <ext:ModelField runat="server" Name="CONTROL_ID" />
                <ext:ModelField runat="server" Name="CONTROL_CODE" />
                <ext:ModelField runat="server" Name="CONTROL_NAME" />
                <ext:ModelField runat="server" Name="CONTROL_IMG" />
                <ext:ModelField runat="server" Name="CONTROL_ACTION" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="CONTROL_NAME" Text="按钮" />
            <ext:Column runat="server" DataIndex="CONTROL_ACTION" Text="动作" />
        </ext:GridPanel>
        <ext:GridPanel ID="gridSelected" runat="server" Title="已挂接按钮（点击取消）">
            <ext:Store ID="Store2" runat="server">
                <ext:ModelField runat="server" Name="MENU_ID" />
                <ext:ModelField runat="server" Name="CONTROL_ID" />
                <ext:ModelField runat="server" Name="CONTROL_NAME" />
                <ext:ModelField runat="server" Name="CONTROL_IMG" />
                <ext:ModelField runat="server" Name="m_seq" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="CONTROL_NAME" Text="按钮" />
            <ext:Column runat="server" DataIndex="m_seq" Text="顺序" />
        </ext:GridPanel>
        <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
    </form>
    <script>
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('tr[data-record]'); if (!tr) return;
            var r = JSON.parse(tr.dataset.record), inSelected = !!tr.closest('#gridSelected');
            var p = inSelected ? App.direct.DeleteNode(r.MENU_ID)
                : App.direct.SaveNode(r.CONTROL_ID, document.getElementById('hidMenuId').value, r.CONTROL_CODE, r.CONTROL_NAME, r.CONTROL_IMG, r.CONTROL_ACTION, parseInt(document.getElementById('hidSeq').value || '0', 10));
            p.then(function () { location.reload(); });
        });
    </script>
</body>
</html>
