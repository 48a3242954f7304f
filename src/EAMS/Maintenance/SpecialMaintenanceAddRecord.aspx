<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SpecialMaintenanceAddRecord.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.SpecialMaintenanceAddRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>新增特护记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
        <ext:Panel ID="Panel1" runat="server" Title="新增特护记录">
            <ext:ComboBox ID="cbxUNIT_NAME" runat="server" FieldLabel="机组" DisplayField="UNIT_NAME" ValueField="UNIT_ID">
                <ext:Store ID="StoreLoadUNIT" runat="server" OnLoad="StoreLoadUNIT_Load" OnReadData="StoreLoadUNIT_ReadData" />
            </ext:ComboBox>
            <ext:ComboBox ID="cbxRecordClass" runat="server" FieldLabel="记录类别" onchange="Ext.net.directEvent('cbxRecordClass', 'Change')">
                <ext:ListItem runat="server" Text="日常记录" Value="0" />
                <ext:ListItem runat="server" Text="维护记录" Value="1" />
                <ext:ListItem runat="server" Text="维修记录" Value="2" />
                <ext:ListItem runat="server" Text="更换设备" Value="3" />
                <ext:ListItem runat="server" Text="其他" Value="4" />
                <ext:DirectEvent runat="server" Name="Change" OnEvent="cbxRecordClass_DirectChange" />
            </ext:ComboBox>
            <ext:ComboBox ID="cbxIsHandle" runat="server" FieldLabel="是否处理" onchange="Ext.net.directEvent('cbxIsHandle', 'Change')">
                <ext:ListItem runat="server" Text="否" Value="0" />
                <ext:ListItem runat="server" Text="是" Value="1" />
                <ext:DirectEvent runat="server" Name="Change" OnEvent="cbxIsHandle_DirectChange" />
            </ext:ComboBox>
            <ext:TextArea ID="txtRecordContent" runat="server" FieldLabel="记录内容" />
            <ext:TextArea ID="txtRecordHandle" runat="server" FieldLabel="处理" />
            <ext:TextArea ID="txtRecordResult" runat="server" FieldLabel="处理效果" />
            <ext:TextArea ID="txtRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnRecordSave" runat="server" Text="保存" OnClick="btnRecordSave_Click" />
            <ext:Button ID="btnRecordCancel" runat="server" Text="关闭" Handler="if (window.parent.App && window.parent.App.topWindow) window.parent.App.topWindow.close();" />
        </ext:Panel>
        </ext:Viewport>
    </form>
</body>
</html>
