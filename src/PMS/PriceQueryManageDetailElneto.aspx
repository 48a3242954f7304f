<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PriceQueryManageDetailElneto.aspx.cs" Inherits="ALSAREL.Site.PMS.PriceQueryManageDetailElneto" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>询价单明细（第三方）</title></head>
<body>
    <form id="form1" runat="server">
        <ext:Hidden ID="hidId" runat="server" />
        <ext:Hidden ID="hidName" runat="server" />
        <ext:Toolbar ID="Toolbar3" runat="server">
            <ext:Button ID="btnAddSave" runat="server" Text="保存报价" Handler="savePrices()" />
            <ext:Button ID="btnDelete" runat="server" Text="删除明细" Handler="deleteLines()" />
            <ext:Button ID="btnSubmit" runat="server" Text="提交审批" Handler="App.direct.Submit()" />
            <ext:Button ID="btnChoose" runat="server" Text="选择需求物料" Handler="chooseDemands(choosePage)" />
        </ext:Toolbar>
        <ext:Toolbar ID="Toolbar2" runat="server">
            <ext:TextField ID="txtPriceQueryName" runat="server" FieldLabel="询价名称" />
            <ext:Button ID="btnAddPcureQuerySelect" runat="server" Text="加入所选需求" Handler="addSelected()" />
        </ext:Toolbar>
        <ext:GridPanel ID="gpPriceQueryDetail" runat="server" Title="询价明细（单击行选择，双击供应商、单价、到货天数、备注修改）">
            <ext:Store ID="srePriceQuery" runat="server" OnReadData="InitgpPriceQueryDetail">
                <ext:Model ID="mdlDetail" runat="server" IDProperty="P_ID" />
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="SUPPLIER_ID" />
                <ext:ModelField runat="server" Name="SUPPLIER_NAME" />
                <ext:ModelField runat="server" Name="SUPPLIER_ID_SELECT" />
                <ext:ModelField runat="server" Name="PRICE" />
                <ext:ModelField runat="server" Name="ARRIVAL_DAY" />
                <ext:ModelField runat="server" Name="REMARK" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格型号" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="SUPPLIER_ID" Text="供应商编码" />
            <ext:Column runat="server" DataIndex="SUPPLIER_NAME" Text="供应商名称" />
            <ext:Column runat="server" DataIndex="PRICE" Text="单价" />
            <ext:Column runat="server" DataIndex="ARRIVAL_DAY" Text="到货天数" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:CheckColumn ID="Column8" runat="server" DataIndex="SUPPLIER_ID_SELECT" Text="已有供应商" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:Grouping ID="Grouping1" runat="server" />
        </ext:GridPanel>
        <ext:Toolbar ID="Toolbar4" runat="server">
            <ext:SelectBox ID="sbxMaterial" runat="server" FieldLabel="物料" DisplayField="MATERIAL_NAME" ValueField="MATERIAL_ID"
                onchange="Ext.net.directEvent('sbxMaterial', 'Select')">
                <ext:Store ID="sreMaterial" runat="server" AutoLoad="false">
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                </ext:Store>
                <ext:DirectEvent runat="server" Name="Select" OnEvent="sbxMaterialDirectChange" />
            </ext:SelectBox>
            <ext:TextField ID="txtSpecId" runat="server" FieldLabel="规格" ReadOnly="true" />
            <ext:TextField ID="txtSpecName" runat="server" FieldLabel="材质" ReadOnly="true" />
        </ext:Toolbar>
        <ext:GridPanel ID="gpPriceQuerySelect" runat="server" Title="采购需求（单击行选择后“加入所选需求”）">
            <ext:Toolbar ID="Toolbar1" runat="server">
                <ext:SelectBox ID="sbxBatchCode" runat="server" FieldLabel="计划批次" DisplayField="BATCH_CODE" ValueField="BATCH_CODE"
                    onchange="Ext.net.directEvent('sbxBatchCode', 'Select')">
                    <ext:Store ID="sreBatchCode" runat="server" AutoLoad="false">
                        <ext:ModelField runat="server" Name="BATCH_CODE" />
                    </ext:Store>
                    <ext:DirectEvent runat="server" Name="Select" OnEvent="sbxBatchCodeDirectChange" />
                </ext:SelectBox>
            </ext:Toolbar>
            <ext:Store ID="Store1" runat="server" OnReadData="InitgpPriceQuerySelect">
                <ext:Model ID="mdlSelect" runat="server" IDProperty="DEMAND_ID" />
                <ext:ModelField runat="server" Name="DEMAND_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SOURCE_ID" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="REMARK" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SOURCE_ID" Text="计划批次" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格型号" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:GridView ID="GridView2" runat="server" />
            <ext:CheckboxSelectionModel ID="CheckboxSelectionModel2" runat="server" Mode="Multi" />
            <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:360px;border:0;display:none"></iframe>
    </form>
    <script>var choosePage = 'PriceQueryManageDetailSelectElneto.aspx';</script>
    <script src="PmsPrice.js"></script>
</body>
</html>
