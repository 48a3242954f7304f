<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_2MaterialAttri.aspx.cs" Inherits="ALSAREL.Site.BOM.MaterialAttri" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>选择物料选项</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:FormPanel ID="fpnl" runat="server" Title="物料选项">
            <ext:ComboBox ID="FigureNumber" runat="server" FieldLabel="图号" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Standard" runat="server" FieldLabel="标准" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Spec1" runat="server" FieldLabel="规格1" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Spec2" runat="server" FieldLabel="规格2" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Spec3" runat="server" FieldLabel="规格3" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Spec4" runat="server" FieldLabel="规格4" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Spec5" runat="server" FieldLabel="规格5" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Spec6" runat="server" FieldLabel="规格6" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Spec7" runat="server" FieldLabel="规格7" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Spec8" runat="server" FieldLabel="规格8" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Spec9" runat="server" FieldLabel="规格9" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Spec10" runat="server" FieldLabel="规格10" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Texture1" runat="server" FieldLabel="材质1" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Texture2" runat="server" FieldLabel="材质2" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Texture3" runat="server" FieldLabel="材质3" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Texture4" runat="server" FieldLabel="材质4" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Texture5" runat="server" FieldLabel="材质5" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Remark" runat="server" FieldLabel="备注" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:ComboBox ID="Unit" runat="server" FieldLabel="单位" DisplayField="ATTRI_NAME" ValueField="ATTRI_NAME">
                <ext:Store runat="server"><ext:ModelField runat="server" Name="ATTRI_NAME" /></ext:Store>
            </ext:ComboBox>
            <ext:NumberField ID="NumNfd" runat="server" FieldLabel="数量" />
            <ext:TextArea ID="RemarkTxa" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnQuery" runat="server" Text="确定" OnDirectClick="btnQuery_Click" />
        </ext:FormPanel>
    </form>
    <script src="Bom.js"></script>
    <script>
        // 行已更新：交给打开本页的页面刷新
        function ReplaceMaterial(pId) { if (window.parent !== window && window.parent.ReplaceMaterial) window.parent.ReplaceMaterial(pId); closeSelf(); }
    </script>
</body>
</html>
