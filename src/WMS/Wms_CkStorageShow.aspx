<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wms_CkStorageShow.aspx.cs" Inherits="ALSAREL.Site.WMS.Wms_CkStorageShow" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>出库单（查看）</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="levelid" runat="server" />
        <ext:Hidden ID="IsEdit" runat="server" />
        <ext:Hidden ID="hdMATERIAL_DSCR" runat="server" />
        <ext:Hidden ID="hdTEXTURE_DSCR" runat="server" />
        <ext:Hidden ID="hdSPEC_DSCR" runat="server" />
        <ext:Hidden ID="hdMATERIAL_RESOURCE_DSCR" runat="server" />
        <ext:Hidden ID="hdMATERIAL_TYPE_DSCR" runat="server" />
        <ext:Hidden ID="hdUNIT" runat="server" />
        <ext:Hidden ID="personid" runat="server" />
        <ext:Hidden ID="creatuserid" runat="server" />
        <ext:FormPanel runat="server" Title="出库单（查看）">
            <ext:TextField ID="txtckcode" runat="server" FieldLabel="出库单号" ReadOnly="true" />
            <ext:TextField ID="cbxuser" runat="server" FieldLabel="开单人" ReadOnly="true" />
            <ext:DateField ID="ckdate" runat="server" FieldLabel="出库日期" ReadOnly="true" />
            <ext:TextField ID="txtcustmer" runat="server" FieldLabel="客户" ReadOnly="true" />
            <ext:TextField ID="cg_user" runat="server" FieldLabel="领用人" ReadOnly="true" />
            <ext:TextField ID="ckremark1" runat="server" FieldLabel="备注" ReadOnly="true" />
        </ext:FormPanel>
        <ext:FormPanel ID="fpnlBasicInfo" runat="server" Hidden="true">
            <ext:TextField ID="txtmaterial" runat="server" />
            <ext:TextField ID="txtMATERIAL_NAME" runat="server" />
            <ext:TextField ID="cknum" runat="server" />
        </ext:FormPanel>
        <ext:GridPanel ID="gpnl" runat="server" Title="明细（单击选择）">
            <ext:Store ID="dedetailStore" runat="server">
                <ext:Model runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="OUTBOUND_NUM" />
                <ext:ModelField runat="server" Name="MATERIAL_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_RESOURCE_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_TYPE_DSCR" />
                <ext:ModelField runat="server" Name="UNIT" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="OUTBOUND_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="MATERIAL_DSCR" Text="MATERIAL_DSCR" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="TEXTURE_DSCR" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="SPEC_DSCR" />
            <ext:Column runat="server" DataIndex="MATERIAL_RESOURCE_DSCR" Text="MATERIAL_RESOURCE_DSCR" />
            <ext:Column runat="server" DataIndex="MATERIAL_TYPE_DSCR" Text="MATERIAL_TYPE_DSCR" />
            <ext:Column runat="server" DataIndex="UNIT" Text="UNIT" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <button type="button" onclick="history.back()">返回</button>
    </form>
</body>
</html>
