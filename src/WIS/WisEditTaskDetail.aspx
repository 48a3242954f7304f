<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WisEditTaskDetail.aspx.cs" Inherits="ALSAREL.Site.WIS.WisEditTaskDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>指派</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="CurrentMaterialID" runat="server" />
        <ext:Hidden ID="BomMaterialId" runat="server" />
        <ext:Hidden ID="BomMaterialIds" runat="server" />
        <ext:Hidden ID="BomversionId" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:FormPanel ID="fpnlZP" runat="server">
            <ext:TextField ID="tfdSingleNumNew" runat="server" FieldLabel="指派数量" />
            <ext:TextField ID="tfdZPuser" runat="server" FieldLabel="指派人员" ReadOnly="true" />
            <ext:TextField ID="tfdZPuserId" runat="server" Hidden="true" />
            <ext:Button runat="server" Text="选择人员" Handler="show('winZPuserSelect')" />
            <ext:TextField ID="tfdZPeamsId" runat="server" Hidden="true" />
            <ext:TextField ID="tfdZPeams" runat="server" FieldLabel="指派设备" ReadOnly="true" />
            <ext:Button runat="server" Text="选择设备" Handler="show('winZPeamsSelect')" />
            <ext:Button ID="Button1" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            <ext:Button runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
        <ext:Window ID="winZPuserSelect" runat="server" Title="选择人员（点击行）" Hidden="true">
            <ext:GridPanel ID="gpnlZPuser" runat="server">
                <ext:Store runat="server" OnReadData="BindZPuser">
                    <ext:ModelField runat="server" Name="USER_ID" />
                    <ext:ModelField runat="server" Name="USER_NUM" />
                    <ext:ModelField runat="server" Name="USER_NAME" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="USER_NUM" Text="工号" />
                <ext:Column runat="server" DataIndex="USER_NAME" Text="姓名" />
                <ext:GridView ID="GridView3" runat="server" />
            </ext:GridPanel>
        </ext:Window>
        <ext:Window ID="winZPeamsSelect" runat="server" Title="选择设备（点击行）" Hidden="true">
            <ext:GridPanel ID="gpnlZPeams" runat="server">
                <ext:Store runat="server" OnReadData="BindZPeams">
                    <ext:ModelField runat="server" Name="P_ID" />
                    <ext:ModelField runat="server" Name="DEVICE_NO" />
                    <ext:ModelField runat="server" Name="DEVICE_NAME" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编号" />
                <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
                <ext:GridView ID="GridView1" runat="server" />
            </ext:GridPanel>
        </ext:Window>
    </form>
    <script src="wis.js"></script>
    <script>
        function set(id, v) { document.querySelector('#' + id + ' input, input#' + id).value = v; }
        function show(id) { document.getElementById(id).style.display = ''; }
        function rowSelected(grid, r) {
            if (grid == 'gpnlZPuser') { set('tfdZPuser', r.USER_NAME); set('tfdZPuserId', r.USER_ID); document.getElementById('winZPuserSelect').style.display = 'none'; }
            if (grid == 'gpnlZPeams') { set('tfdZPeams', r.DEVICE_NAME); set('tfdZPeamsId', r.P_ID); document.getElementById('winZPeamsSelect').style.display = 'none'; }
        }
    </script>
</body>
</html>
