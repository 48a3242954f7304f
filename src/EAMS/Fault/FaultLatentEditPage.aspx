<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaultLatentEditPage.aspx.cs" Inherits="ALSAREL.Site.EAMS.Fault.FaultLatentEditPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>隐患记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="rscmagFaultLatentEdit" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <ext:Hidden ID="P_ID" runat="server" />
        <ext:Panel ID="Panel2" runat="server" Title="隐患记录">
            <ext:TextField ID="txtP_ID" runat="server" FieldLabel="编号" ReadOnly="true" />
            <ext:ComboBox ID="cbxSORT_ID" runat="server" FieldLabel="隐患分类" DisplayField="SORT_NAME" ValueField="SORT_ID">
                <ext:Store ID="storeSort" runat="server" OnReadData="storeSort_ReadData" />
            </ext:ComboBox>
            <ext:ComboBox ID="cbxFAULTY_ID" runat="server" FieldLabel="故障编号" DisplayField="P_ID" ValueField="P_ID">
                <ext:Store ID="storeFaulty" runat="server" OnReadData="storeFaulty_ReadData" />
            </ext:ComboBox>
            <ext:ComboBox ID="cbxDEVICE" runat="server" FieldLabel="设备" DisplayField="DEVICE_NAME" ValueField="DEVICE_NO">
                <ext:Store ID="StoreDEVICE" runat="server" OnReadData="StoreDEVICE_ReadData" />
            </ext:ComboBox>
            <ext:DateField ID="dateSTART_DATE" runat="server" FieldLabel="发现时间" />
            <ext:ComboBox ID="cbxState" runat="server" FieldLabel="状态" onchange="Ext.net.directEvent('cbxState', 'Select');">
                <ext:ListItem runat="server" Text="未处理" Value="0" />
                <ext:ListItem runat="server" Text="已处理" Value="1" />
                <ext:DirectEvent runat="server" Name="Select" OnEvent="cbxState_DirectSelect" />
            </ext:ComboBox>
            <ext:DateField ID="dateEND_DATE" runat="server" FieldLabel="结束时间" />
            <ext:TextArea ID="txtFAULTY_CONTENT" runat="server" FieldLabel="隐患内容" />
            <ext:TextArea ID="txtREASON" runat="server" FieldLabel="原因" />
            <ext:TextArea ID="txtFAULTY_HANDLE" runat="server" FieldLabel="处理" />
            <ext:TextArea ID="txtLESSON" runat="server" FieldLabel="教训" />
            <ext:TextArea ID="txtACTION" runat="server" FieldLabel="措施" />
            <ext:TextArea ID="txtREMARK" runat="server" FieldLabel="备注" />
            <ext:TextField ID="txtHANDLE_USER" runat="server" FieldLabel="处理人" />
            <ext:DateField ID="dateHANDLE_DATE" runat="server" FieldLabel="处理时间" />
            <ext:TextField ID="txtCREATE_USER" runat="server" FieldLabel="登记人" ReadOnly="true" />
            <ext:TextField ID="txtCREATE_DATE" runat="server" FieldLabel="登记时间" ReadOnly="true" />
            <ext:Button ID="btnEditDangerSave" runat="server" Text="保存" OnDirectClick="btnEditDangerSave_Click" />
            <ext:Button ID="Button2" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
        </ext:Panel>
    </form>
</body>
</html>
