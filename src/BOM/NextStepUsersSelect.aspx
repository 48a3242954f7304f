<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NextStepUsersSelect.aspx.cs" Inherits="ALSAREL.Site.BOM.SelectNextStepUsers" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>选择下一步办理人</title></head>
<body>
    <%-- 由提交审批的页面以 ?ProcessGUID=&ActivityGUID= 打开（框架内）；确定后把“步骤GUID*工号*姓名”交给父页面的 setNextUsers --%>
    <form id="form1" runat="server">
        <input type="hidden" id="tpnlUser_records" name="tpnlUser_records" />
        <ext:TreePanel ID="tpnlUser" runat="server" Title="下一步办理人（勾选）">
            <ext:TreeView ID="tpnlUserView" runat="server" />
        </ext:TreePanel>
        <ext:Button ID="btnSelectUser" runat="server" Text="确定" OnDirectClick="btnSelectUser_Event"
            Handler="document.getElementById('tpnlUser_records').value = JSON.stringify([].map.call(document.querySelectorAll('#tpnlUser input:checked'), function (c) { return JSON.parse(c.parentNode.dataset.record); }))" />
    </form>
    <script>
        function RefleshParent(users) { if (window.parent && window.parent.setNextUsers) window.parent.setNextUsers(users); }
    </script>
</body>
</html>
