<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Material.aspx.cs" Inherits="ALSAREL.Site.BOM.Material" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>物料选项</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="AddType" runat="server" />
        <ext:FormPanel ID="fpnl" runat="server" Title="物料选项（按物料名称维护，选定后生成采购物料）">
            <ext:TextField ID="wucMaterial" runat="server" FieldLabel="物料名称" />
            <ext:Button ID="btnSaveAll" runat="server" Text="生成物料" Handler="App.direct.CreateMaterial()" />
            <ext:Button ID="btnAddMaterial" runat="server" Text="新增物料名称" Handler="document.getElementById('AddType').value='M';App.direct.AddAttriShowWin()" />
            <ext:Button ID="btnDeleteMateril" runat="server" Text="删除全部选项" Handler="if (confirm('删除该物料名称的全部选项？')) App.direct.DeleteMaterial()" />
            <ext:Button ID="btnResetAll" runat="server" Text="清空选择" Handler="document.querySelectorAll('#fpnl select').forEach(function (s) { s.value = ''; })" />
            <ext:ComboBox ID="FigureNumber" runat="server" FieldLabel="图号" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAddFigure" runat="server" Text="维护" Handler="showList('FigureNumber')" />
            <ext:ComboBox ID="Standard" runat="server" FieldLabel="标准" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAddStandard" runat="server" Text="维护" Handler="showList('Standard')" />
            <ext:ComboBox ID="Spec1" runat="server" FieldLabel="规格1" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAdd1" runat="server" Text="维护" Handler="showList('Spec1')" />
            <ext:ComboBox ID="Spec2" runat="server" FieldLabel="规格2" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAdd2" runat="server" Text="维护" Handler="showList('Spec2')" />
            <ext:ComboBox ID="Spec3" runat="server" FieldLabel="规格3" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAdd3" runat="server" Text="维护" Handler="showList('Spec3')" />
            <ext:ComboBox ID="Spec4" runat="server" FieldLabel="规格4" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAdd4" runat="server" Text="维护" Handler="showList('Spec4')" />
            <ext:ComboBox ID="Spec5" runat="server" FieldLabel="规格5" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAdd5" runat="server" Text="维护" Handler="showList('Spec5')" />
            <ext:ComboBox ID="Spec6" runat="server" FieldLabel="规格6" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAdd6" runat="server" Text="维护" Handler="showList('Spec6')" />
            <ext:ComboBox ID="Spec7" runat="server" FieldLabel="规格7" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAdd7" runat="server" Text="维护" Handler="showList('Spec7')" />
            <ext:ComboBox ID="Spec8" runat="server" FieldLabel="规格8" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAdd8" runat="server" Text="维护" Handler="showList('Spec8')" />
            <ext:ComboBox ID="Spec9" runat="server" FieldLabel="规格9" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAdd9" runat="server" Text="维护" Handler="showList('Spec9')" />
            <ext:ComboBox ID="Spec10" runat="server" FieldLabel="规格10" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAdd10" runat="server" Text="维护" Handler="showList('Spec10')" />
            <ext:ComboBox ID="Texture1" runat="server" FieldLabel="材质1" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAddT1" runat="server" Text="维护" Handler="showList('Texture1')" />
            <ext:ComboBox ID="Texture2" runat="server" FieldLabel="材质2" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAddT2" runat="server" Text="维护" Handler="showList('Texture2')" />
            <ext:ComboBox ID="Texture3" runat="server" FieldLabel="材质3" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAddT3" runat="server" Text="维护" Handler="showList('Texture3')" />
            <ext:ComboBox ID="Texture4" runat="server" FieldLabel="材质4" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAddT4" runat="server" Text="维护" Handler="showList('Texture4')" />
            <ext:ComboBox ID="Texture5" runat="server" FieldLabel="材质5" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAddT5" runat="server" Text="维护" Handler="showList('Texture5')" />
            <ext:ComboBox ID="Remark" runat="server" FieldLabel="备注" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAddRemark" runat="server" Text="维护" Handler="showList('Remark')" />
            <ext:ComboBox ID="Unit" runat="server" FieldLabel="单位" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:Button ID="btnAddUnit" runat="server" Text="维护" Handler="showList('Unit')" />
        </ext:FormPanel>
        <ext:GridPanel ID="gpnl" runat="server" Title="该名称的物料">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnDelete" runat="server" Text="删除" Handler="var r = selectedRecords('gpnl'); if (r.length) App.direct.Delete(JSON.stringify(r))" />
            </ext:Toolbar>
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
                <ext:Model runat="server" IDProperty="MATERIAL_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料ID" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="Win" runat="server" Title="新增" Hidden="true">
            <ext:NumberField ID="tfdSeq" runat="server" FieldLabel="排序号" />
            <ext:TextField ID="tfdName" runat="server" FieldLabel="名称" />
            <ext:TextField ID="tfdUnit" runat="server" FieldLabel="单位" />
            <ext:Button ID="btnConfirm" runat="server" Text="确定" Handler="App.direct.AddAttri()" />
        </ext:Window>
        <ext:Window ID="WinList" runat="server" Title="选项" Hidden="true">
            <ext:GridPanel ID="gpnlAttri" runat="server">
                <ext:Toolbar runat="server">
                    <ext:Button ID="btnAddAttri" runat="server" Text="新增" Handler="App.direct.AddAttriShowWin()" />
                    <ext:Button ID="btnDeleteAttri" runat="server" Text="删除" Handler="var r = selectedRecords('gpnlAttri'); if (r.length) App.direct.DeleteAttri(JSON.stringify(r))" />
                    <ext:Button runat="server" Text="修改" Handler="editAttri()" />
                </ext:Toolbar>
                <ext:Store ID="sreAttri" runat="server" OnReadData="BindAttri" AutoLoad="false">
                    <ext:Model runat="server" IDProperty="ATTRI_ID" />
                </ext:Store>
                <ext:Column runat="server" DataIndex="ATTRI_NAME" Text="选项" />
                <ext:Column runat="server" DataIndex="SEQ_NO" Text="排序号" />
                <ext:GridView ID="GridView" runat="server" />
            </ext:GridPanel>
        </ext:Window>
    </form>
    <script src="Bom.js"></script>
    <script>
        var CompanyX = { edit: function () { return App.direct.edit.apply(null, arguments); } };
        // 维护某类选项：AddType 为该下拉框的 ID
        function showList(tag) { document.getElementById('AddType').value = tag; App.direct.ShowWinList(); }
        function editAttri() {
            var r = selectedRecords('gpnlAttri'); if (r.length != 1) { alert('请选择一个选项'); return; }
            var v = prompt('选项', r[0].ATTRI_NAME); if (v === null) return;
            var old = r[0].ATTRI_NAME; r[0].ATTRI_NAME = v;
            CompanyX.edit(r[0].ATTRI_ID, 'ATTRI_NAME', old, v, JSON.stringify(r[0])).then(function () { App.direct.ShowWinList(); });
        }
    </script>
</body>
</html>
