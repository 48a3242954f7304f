<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialProcessEdit.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialProcessEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工序</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:FormPanel ID="fpnl" runat="server" Title="工序">
            <ext:TextField ID="tfdProcessID" runat="server" FieldLabel="工序ID" AllowBlank="false" />
            <ext:TextField ID="tfdProcessName" runat="server" FieldLabel="工序名称" />
            <ext:TextField ID="tfdProcessDscr" runat="server" FieldLabel="工序描述" />
            <ext:ComboBox ID="cbxdeptname" runat="server" FieldLabel="部门" DisplayField="ORGANIZATION_NAME" ValueField="ORGANIZATION_NAME">
                <ext:Store runat="server">
                    <ext:ModelField runat="server" Name="ORGANIZATION_ID" />
                    <ext:ModelField runat="server" Name="ORGANIZATION_NAME" />
                </ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="cbxProcessType" runat="server" FieldLabel="工序类型">
                <ext:ListItem runat="server" Text="自制" Value="1" />
                <ext:ListItem runat="server" Text="外协" Value="2" />
            </ext:ComboBox>
            <ext:TextField ID="tfdCreateUser" runat="server" FieldLabel="创建人" ReadOnly="true" />
            <ext:TextField ID="tfdCreateDate" runat="server" FieldLabel="创建时间" ReadOnly="true" />
            <ext:TextField ID="tfdModifyUser" runat="server" FieldLabel="修改人" ReadOnly="true" />
            <ext:TextField ID="tfdModifyDate" runat="server" FieldLabel="修改时间" ReadOnly="true" />
            <ext:TextField ID="tfdRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.Save(val('tfdProcessID'), val('tfdProcessName'), val('tfdProcessDscr'), val('tfdCreateUser'), val('tfdCreateDate'), val('tfdModifyUser'), val('tfdModifyDate'), val('tfdRemark'), val('cbxProcessType'), '')" />
            <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="closeSelf()" />
        </ext:FormPanel>
    </form>
    <script src="Bom.js"></script>
</body>
</html>
