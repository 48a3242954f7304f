<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialEdit.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>物料</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="FLAG" runat="server" />
        <ext:FormPanel ID="fpnl" runat="server" Title="物料信息">
            <ext:Panel ID="pnl1" runat="server">
                <ext:TextField ID="tfdMaterialID" runat="server" FieldLabel="物料ID" AllowBlank="false" />
                <ext:TextField ID="tfdMaterialName" runat="server" FieldLabel="物料名称" />
                <ext:TextField ID="tfdMaterialDscr" runat="server" FieldLabel="物料描述" />
                <ext:TextField ID="tfdMaterialTexture" runat="server" FieldLabel="材质" />
                <ext:TextField ID="tfdMaterialSpec" runat="server" FieldLabel="规格" />
                <ext:ComboBox ID="cbxInstockFlag" runat="server" FieldLabel="是否在库">
                    <ext:ListItem runat="server" Text="在库" Value="1" />
                    <ext:ListItem runat="server" Text="不在库" Value="0" />
                </ext:ComboBox>
                <ext:ComboBox ID="cbxMaterialRresource" runat="server" FieldLabel="物料来源">
                    <ext:ListItem runat="server" Text="采购" Value="1" />
                    <ext:ListItem runat="server" Text="外协" Value="2" />
                    <ext:ListItem runat="server" Text="自制" Value="3" />
                </ext:ComboBox>
                <ext:TextField ID="txtInventory_min" runat="server" FieldLabel="最低库存" />
                <ext:ComboBox ID="cbxMaterialSort" runat="server" FieldLabel="物料分类" DisplayField="SORT_NAME" ValueField="SORT_ID">
                    <ext:Store runat="server">
                        <ext:ModelField runat="server" Name="SORT_ID" />
                        <ext:ModelField runat="server" Name="SORT_NAME" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:Button runat="server" Text="选择分类" Handler="popup('MaterialSelectSort.aspx')" />
            </ext:Panel>
            <ext:Panel ID="pnl2" runat="server">
                <ext:ComboBox ID="cbxMaterialStatus" runat="server" FieldLabel="物料状态">
                    <ext:ListItem runat="server" Text="启用" Value="1" />
                    <ext:ListItem runat="server" Text="停用" Value="0" />
                </ext:ComboBox>
                <ext:ComboBox ID="cbxMaterialUnit" runat="server" FieldLabel="单位" DisplayField="UNIT_NAME" ValueField="UNIT_NAME">
                    <ext:Store runat="server">
                        <ext:ModelField runat="server" Name="UNIT_NAME" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:NumberField ID="tfdSeqNO" runat="server" FieldLabel="排序号" />
                <ext:NumberField ID="tfdAbilityNum" runat="server" FieldLabel="产能" />
                <ext:TextField ID="tfdCreateUser" runat="server" FieldLabel="创建人" ReadOnly="true" />
                <ext:TextField ID="tfdCreateDate" runat="server" FieldLabel="创建时间" ReadOnly="true" />
                <ext:TextField ID="tfdModifyUser" runat="server" FieldLabel="修改人" ReadOnly="true" />
                <ext:TextField ID="tfdModifyDate" runat="server" FieldLabel="修改时间" ReadOnly="true" />
                <ext:TextField ID="tfdRemark" runat="server" FieldLabel="备注" />
                <ext:ComboBox ID="CombWarehouse" runat="server" FieldLabel="仓库" DisplayField="Warehouse_name" ValueField="Warehouse_id">
                    <ext:Store runat="server">
                        <ext:ModelField runat="server" Name="Warehouse_id" />
                        <ext:ModelField runat="server" Name="Warehouse_name" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:ComboBox ID="cbxMaterialType" runat="server" FieldLabel="物料类型">
                    <ext:ListItem runat="server" Text="原材料" Value="1" />
                    <ext:ListItem runat="server" Text="半成品" Value="2" />
                    <ext:ListItem runat="server" Text="成品" Value="3" />
                </ext:ComboBox>
                <ext:TextField ID="txtInventory_max" runat="server" FieldLabel="最高库存" />
            </ext:Panel>
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="save()" />
            <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="closeSelf()" />
        </ext:FormPanel>
    </form>
    <script src="Bom.js"></script>
    <script>
        function onSortSelected(id) { document.getElementById('cbxMaterialSort_input').value = id; }
        function save() {
            var sel = function (id) { return val(id) === '' ? '' : txt(id); };
            App.direct.Save('', val('tfdMaterialID'), val('tfdMaterialName'), val('tfdMaterialDscr'), val('tfdMaterialTexture'), val('tfdMaterialSpec'),
                val('cbxInstockFlag'), val('cbxMaterialRresource'), val('cbxMaterialType'), val('cbxMaterialSort'), val('cbxMaterialStatus'), val('cbxMaterialUnit'),
                val('tfdSeqNO'), val('tfdAbilityNum'), val('tfdCreateUser'), val('tfdCreateDate'), val('tfdModifyUser'), val('tfdModifyDate'), val('tfdRemark'),
                sel('cbxMaterialRresource'), sel('cbxMaterialType'), sel('cbxMaterialSort'), sel('cbxMaterialStatus'), '', val('CombWarehouse'),
                val('txtInventory_min'), val('txtInventory_max'));
        }
    </script>
</body>
</html>
