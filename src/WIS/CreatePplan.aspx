<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CreatePplan.aspx.cs" Inherits="ALSAREL.Site.WIS.CreatePplan" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>生产计划</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="PplanEditManager" runat="server" />
        <ext:Hidden ID="levelid" runat="server" />
        <ext:Panel ID="Panel" runat="server">
            <ext:Panel ID="Panel2" runat="server">
                <ext:TextField ID="pplan_code" runat="server" FieldLabel="计划号" />
                <ext:ComboBox ID="material_id" runat="server" FieldLabel="物料编号" DisplayField="MATERIAL_ID" ValueField="MATERIAL_ID" onchange="App.direct.loadBomInfomation()">
                    <ext:Store runat="server">
                        <ext:ModelField runat="server" Name="MATERIAL_ID" />
                        <ext:ModelField runat="server" Name="MATERIAL_CreatePplan" />
                    </ext:Store>
                </ext:ComboBox>
                <ext:Button runat="server" Text="选择" Handler="popup('MaterialList.aspx?levelid=' + val('levelid'))" />
                <ext:TextField ID="current_num" runat="server" FieldLabel="当前库存" />
                <ext:TextField ID="material_name" runat="server" FieldLabel="物料名称" />
                <ext:TextField ID="material_spec_dscr" runat="server" FieldLabel="规格" />
                <ext:TextField ID="material_type" runat="server" FieldLabel="物料类型" />
                <ext:DateField ID="pplan_start" runat="server" FieldLabel="计划开始" />
                <ext:DateField ID="pplan_complete" runat="server" FieldLabel="计划完成" />
            </ext:Panel>
            <ext:Panel ID="Panel3" runat="server">
                <ext:TextField ID="order_code" runat="server" FieldLabel="销售订单" />
                <ext:TextField ID="pplan_num" runat="server" FieldLabel="计划数量" />
                <ext:TextField ID="material_unit" runat="server" FieldLabel="单位" />
                <ext:TextField ID="material_dscr" runat="server" FieldLabel="材质" />
                <ext:TextField ID="material_sort" runat="server" FieldLabel="物料类别" />
            </ext:Panel>
            <ext:Panel ID="Panenote" runat="server">
                <ext:TextArea ID="txtnotes" runat="server" FieldLabel="备注" />
            </ext:Panel>
            <ext:Button ID="EditUserInfo" runat="server" Text="保存" OnDirectClick="CreatePplan_Click" />
            <ext:Button ID="EditCanle" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:Panel>
    </form>
    <script src="wis.js"></script>
    <script>
        function val(id) { return document.getElementById(id).value; }
        // 选择窗口交回的物料
        function selectMaterial(r) { var s = document.querySelector('select[name=material_id]'); s.value = r.MATERIAL_ID; s.onchange(); }
    </script>
</body>
</html>
