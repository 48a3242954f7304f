<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wms_RkStorageShow.aspx.cs" Inherits="ALSAREL.Site.WMS.Wms_RkStorageShow" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>入库单（查看）</title><script src="wms.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="return false">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="IsEdit" runat="server" />
        <ext:Hidden ID="hdMATERIAL_DSCR" runat="server" />
        <ext:Hidden ID="hdTEXTURE_DSCR" runat="server" />
        <ext:Hidden ID="hdSPEC_DSCR" runat="server" />
        <ext:Hidden ID="hdMATERIAL_RESOURCE_DSCR" runat="server" />
        <ext:Hidden ID="hdMATERIAL_TYPE_DSCR" runat="server" />
        <ext:Hidden ID="hdUNIT" runat="server" />
        <ext:Hidden ID="hdWarehouse_name" runat="server" />
        <ext:Hidden ID="personid" runat="server" />
        <ext:Hidden ID="creatuserid" runat="server" />
        <ext:Hidden ID="levelid" runat="server" />
        <ext:FormPanel runat="server" Title="入库单（查看）">
            <ext:TextField ID="txtrk_id" runat="server" FieldLabel="入库单ID" ReadOnly="true" />
            <ext:TextField ID="txtrkcode" runat="server" FieldLabel="入库单号" ReadOnly="true" />
            <ext:TextField ID="cbxuser" runat="server" FieldLabel="开单人" ReadOnly="true" />
            <ext:DateField ID="rkdate" runat="server" FieldLabel="入库日期" ReadOnly="true" />
            <ext:TextField ID="txtcustmer" runat="server" FieldLabel="供应商" ReadOnly="true" />
            <ext:TextField ID="dfcgtime" runat="server" FieldLabel="采购日期" ReadOnly="true" />
            <ext:TextField ID="cg_user" runat="server" FieldLabel="采购员" ReadOnly="true" />
            <ext:TextField ID="rkremark1" runat="server" FieldLabel="备注" ReadOnly="true" />
        </ext:FormPanel>
        <ext:FormPanel ID="fpnlBasicInfo" runat="server" Hidden="true">
            <ext:TextField ID="txtmaterial" runat="server" />
            <ext:TextField ID="txtMATERIAL_NAME" runat="server" />
            <ext:TextField ID="rknum" runat="server" />
            <ext:TextField ID="txtMATERIAL_REMARK" runat="server" FieldLabel="备注" />
        </ext:FormPanel>
        <ext:GridPanel ID="gpnl" runat="server" Title="明细（单击选择）">
            <ext:Store ID="dedetailStore" runat="server" OnReadData="InitdedetailStore">
                <ext:Model runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="STORAGE_NUM" />
                <ext:ModelField runat="server" Name="REMARK1" />
                <ext:ModelField runat="server" Name="MATERIAL_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_RESOURCE_DSCR" />
                <ext:ModelField runat="server" Name="MATERIAL_TYPE_DSCR" />
                <ext:ModelField runat="server" Name="UNIT" />
                <ext:ModelField runat="server" Name="Warehouse_name" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="STORAGE_NUM" Text="数量" />
            <ext:Column runat="server" DataIndex="REMARK1" Text="备注" />
            <ext:Column runat="server" DataIndex="MATERIAL_DSCR" Text="MATERIAL_DSCR" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="TEXTURE_DSCR" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="SPEC_DSCR" />
            <ext:Column runat="server" DataIndex="MATERIAL_RESOURCE_DSCR" Text="MATERIAL_RESOURCE_DSCR" />
            <ext:Column runat="server" DataIndex="MATERIAL_TYPE_DSCR" Text="MATERIAL_TYPE_DSCR" />
            <ext:Column runat="server" DataIndex="UNIT" Text="UNIT" />
            <ext:Column runat="server" DataIndex="Warehouse_name" Text="仓库" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <button type="button" onclick="history.back()">返回</button>
    </form>
</body>
</html>
