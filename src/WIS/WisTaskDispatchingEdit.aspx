<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WisTaskDispatchingEdit.aspx.cs" Inherits="ALSAREL.Site.WIS.WisTaskDispatchingEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>修改工单</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="NgReasonEditManager" runat="server" />
        <ext:FormPanel ID="NgReasonEditPanel" runat="server">
            <ext:TextField ID="pgcode" runat="server" FieldLabel="工单号" ReadOnly="true" />
            <ext:TextField ID="processNum" runat="server" FieldLabel="工序号" />
            <ext:TextField ID="processname" runat="server" FieldLabel="工序名称" />
            <ext:TextField ID="assignNum" runat="server" FieldLabel="派工数量" />
            <ext:TextField ID="laborHour" runat="server" FieldLabel="单位工时" />
            <ext:ComboBox ID="isMustCheck" runat="server" FieldLabel="是否必检">
                <ext:ListItem runat="server" Text="是" Value="是" /><ext:ListItem runat="server" Text="否" Value="否" />
            </ext:ComboBox>
            <ext:ComboBox ID="ifPrepare" runat="server" FieldLabel="是否准备工序">
                <ext:ListItem runat="server" Text="是" Value="是" /><ext:ListItem runat="server" Text="否" Value="否" />
            </ext:ComboBox>
            <ext:ComboBox ID="dept" runat="server" FieldLabel="部门" DisplayField="ORGANIZATION_NAME" ValueField="ORGANIZATION_NAME" onchange="reload('userinfo')">
                <ext:Store ID="deptinfo" runat="server" OnLoad="dept_load">
                    <ext:Model ID="Model2" runat="server" IDProperty="ORGANIZATION_ID" />
                </ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="user" runat="server" FieldLabel="报工人" DisplayField="USER_NAME" ValueField="USER_NAME">
                <ext:Store ID="userinfo" runat="server" OnLoad="Refresh" OnReadData="Refresh">
                    <ext:Model ID="Model1" runat="server" IDProperty="USER_ID" />
                </ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="gdtype" runat="server" FieldLabel="状态">
                <ext:ListItem runat="server" Text="待加工" Value="0" /><ext:ListItem runat="server" Text="加工中" Value="1" />
                <ext:ListItem runat="server" Text="暂停中" Value="2" /><ext:ListItem runat="server" Text="已完工" Value="3" />
            </ext:ComboBox>
            <ext:Button ID="BtnEditNgReason" runat="server" Text="保存" OnDirectClick="BtnEditNgReason_Click" />
            <ext:Button ID="CanelSave" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
    <script src="wis.js"></script>
</body>
</html>
