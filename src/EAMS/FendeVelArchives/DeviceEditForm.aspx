<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceEditForm.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceEditForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>编辑设备</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnParaJson" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="基本信息">
            <ext:Hidden ID="hdnPID" runat="server" Name="P_ID" />
            <ext:Hidden ID="hdnDepartment" runat="server" Name="DEPT_ID" />
            <ext:Hidden ID="hdnClassification" runat="server" Name="SORT_ID" />
            <ext:TextField ID="SEQ_NO" runat="server" FieldLabel="序号" Name="SEQ_NO" />
            <ext:TextField ID="DEVICE_NO" runat="server" FieldLabel="设备编码" Name="DEVICE_NO" ReadOnly="true" />
            <ext:TextField ID="DEVICE_NAME" runat="server" FieldLabel="设备名称" Name="DEVICE_NAME" />
            <ext:ComboBox ID="cbxClassification" runat="server" FieldLabel="设备分类" Name="SORT_ID" DisplayField="SORT_NAME" ValueField="SORT_ID">
                <ext:Store runat="server" AutoLoad="false" />
            </ext:ComboBox>
            <ext:ComboBox ID="cbxDeviceCareType" runat="server" FieldLabel="保养类型" DisplayField="CARE_NAME" ValueField="CARE_ID">
                <ext:Store runat="server" AutoLoad="false" />
            </ext:ComboBox>
            <ext:SelectBox ID="sbxDeviceMajor" runat="server" FieldLabel="专业" Name="MAJOR_ID" DisplayField="NAME" ValueField="CODE">
                <ext:Store ID="sreDeviceMajor" runat="server" OnReadData="LoadDeviceMajor">
                    <ext:Model ID="mdlDeviceMajor" runat="server" IDProperty="CODE" />
                </ext:Store>
            </ext:SelectBox>
            <ext:TextField ID="SPEC" runat="server" FieldLabel="规格型号" Name="SPEC" />
            <ext:TextField ID="MANUFACTURER" runat="server" FieldLabel="制造商" Name="MANUFACTURER" />
            <ext:TextField ID="POSITION" runat="server" FieldLabel="位置" Name="POSITION" />
            <ext:DateField ID="DateField1" runat="server" FieldLabel="出厂日期" Name="PRODUCTION_DATE" />
            <ext:DateField ID="DateField2" runat="server" FieldLabel="安装日期" Name="INSTALLATION_DATE" />
            <ext:DateField ID="DateField4" runat="server" FieldLabel="投用日期" Name="ENABLE_DATE" />
            <ext:DateField ID="DateField5" runat="server" FieldLabel="登记日期" Name="CREATE_DATE" ReadOnly="true" />
            <ext:TextArea ID="REMARK" runat="server" FieldLabel="备注" Name="REMARK" />
        </ext:FormPanel>
        <ext:Button ID="btnSave" runat="server" Text="保存基本信息" Handler="fillJson('fpnlBasicInfo', { P_ID: 'hdnPID' });" OnDirectClick="btnSave_Click" />
        <a href="#" onclick="Ext.net.directEvent('fpnlDevicePara', 'Activate'); return false;">设备参数</a>
        <ext:FormPanel ID="fpnlDevicePara" runat="server" Title="设备参数">
            <ext:DirectEvent runat="server" Name="Activate" OnEvent="pnlDevicePara_Activate" />
        </ext:FormPanel>
        <ext:Button ID="Button1" runat="server" Text="保存参数" Handler="fillJson('fpnlDevicePara', null, 'hdnParaJson');" OnDirectClick="btnSaveParaInfo_Click" />
        <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
    </form>
    <script src="../eams.js"></script>
</body>
</html>
