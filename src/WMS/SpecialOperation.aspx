<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SpecialOperation.aspx.cs" Inherits="ALSAREL.Site.WMS.SpecialOperation" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>特殊出入库</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidPID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlSpecialOutofstorage" runat="server" Title="特殊出入库记录">
            <ext:Toolbar runat="server">
                <ext:DateField ID="dfStart" runat="server" FieldLabel="日期从" />
                <ext:DateField ID="dfEnd" runat="server" FieldLabel="到" />
                <ext:Button runat="server" Text="查询" Handler="reloadList()" />
                <ext:Button runat="server" Text="新增" Handler="document.getElementById('WinDetail').style.display = ''" />
            </ext:Toolbar>
            <ext:Store ID="sreSpecialOutofstorage" runat="server" OnReadData="LoadSpecialOutofstorage">
                <ext:Model runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="REASON" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="DEAL_TYPE" />
                <ext:ModelField runat="server" Name="NUM" />
                <ext:ModelField runat="server" Name="REMARK" />
                <ext:ModelField runat="server" Name="CREATE_DATE" />
                <ext:ModelField runat="server" Name="CREATE_USER_NAME" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="REASON" Text="原因" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="DEAL_TYPE" Text="类型" />
            <ext:Column runat="server" DataIndex="NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="日期" />
            <ext:Column runat="server" DataIndex="CREATE_USER_NAME" Text="经办人" />
        </ext:GridPanel>
        <ext:Window ID="WinDetail" runat="server" Title="特殊出入库" Hidden="true">
            <ext:FormPanel ID="fplDetail" runat="server">
                <ext:TextField ID="txtEquip" runat="server" FieldLabel="物料编码" />
                <ext:Button runat="server" Text="查询库存" Handler="App.direct.btnSearch_Click(val('txtEquip'))" />
                <ext:TextField ID="txtStock" runat="server" FieldLabel="在库数" ReadOnly="true" />
                <ext:ComboBox ID="cboReason" runat="server" FieldLabel="原因">
                    <ext:ListItem runat="server" Text="盘盈盘亏" Value="盘盈盘亏" />
                    <ext:ListItem runat="server" Text="报废" Value="报废" />
                    <ext:ListItem runat="server" Text="其他" Value="其他" />
                </ext:ComboBox>
                <ext:ComboBox ID="cbxType" runat="server" FieldLabel="类型">
                    <ext:ListItem runat="server" Text="入库" Value="入库" />
                    <ext:ListItem runat="server" Text="出库" Value="出库" />
                </ext:ComboBox>
                <ext:NumberField ID="txtNum" runat="server" FieldLabel="数量" />
                <ext:TextArea ID="txtRemark" runat="server" FieldLabel="备注" />
                <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
                <ext:Button ID="btnCancel" runat="server" Text="取消" Handler="document.getElementById('WinDetail').style.display = 'none'" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        function reloadList() { Ext.net.directEvent('sreSpecialOutofstorage', 'Read'); }
    </script>
</body>
</html>
