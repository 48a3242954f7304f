<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaultEditPage.aspx.cs" Inherits="ALSAREL.Site.EAMS.Fault.FaultEditPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>故障记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="rscmagFaultEdit" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <ext:Hidden ID="hdnPId" runat="server" />
        <ext:Panel ID="Panel" runat="server" Title="故障记录">
            <ext:TextField ID="txtDeviceId" runat="server" FieldLabel="设备编码" ReadOnly="true" />
            <ext:TextField ID="txtDeviceName" runat="server" FieldLabel="设备名称" ReadOnly="true" />
            <ext:DateField ID="dateSTART_DATE" runat="server" FieldLabel="开始时间" />
            <ext:DateField ID="dateEND_DATE" runat="server" FieldLabel="结束时间" />
            <ext:ComboBox ID="cbxFAULTY_ID" runat="server" FieldLabel="故障代码" DisplayField="FAULTY_NAME" ValueField="P_ID" onchange="Ext.net.directEvent('cbxFAULTY_ID', 'Change');">
                <ext:Store ID="storeFaulty" runat="server" OnReadData="storeFaulty_ReadData" />
                <ext:DirectEvent runat="server" Name="Change" OnEvent="cbxFAULTY_ID_DirectChange" />
            </ext:ComboBox>
            <ext:TextArea ID="txtFAULTY_DSCR" runat="server" FieldLabel="故障描述" />
            <ext:TextArea ID="txtFAULTY_REASON" runat="server" FieldLabel="故障原因" />
            <ext:TextArea ID="txtFAULTY_HANDLE" runat="server" FieldLabel="故障处理" />
            <ext:ComboBox ID="cbxState" runat="server" FieldLabel="状态">
                <ext:ListItem runat="server" Text="未处理" Value="0" />
                <ext:ListItem runat="server" Text="已处理" Value="1" />
            </ext:ComboBox>
            <ext:TextField ID="txtHANDLE_USER" runat="server" FieldLabel="处理人" />
            <ext:DateField ID="dateHANDLE_DATE" runat="server" FieldLabel="处理时间" />
            <ext:Button ID="btnDangerSave" runat="server" Text="保存" OnDirectClick="btnFaultyRecordeEditSave_Click" />
            <ext:Button ID="Button2" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
        </ext:Panel>
    </form>
</body>
</html>
