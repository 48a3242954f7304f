<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QualityInspectionEdit.aspx.cs" Inherits="ALSAREL.Site.WIS.QualityInspectionEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>检验项目</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="QualityInspectionEditManager" runat="server" />
        <ext:Hidden ID="IsEdit" runat="server" />
        <ext:FormPanel ID="QualityInspectionEditPanel" runat="server">
            <ext:TextField ID="txtTypecode" runat="server" Name="typecode" FieldLabel="编号" />
            <ext:TextArea ID="txtTypename" runat="server" Name="typename" FieldLabel="检验项目" />
            <ext:Button ID="BtnEditQualityInspection" runat="server" Text="保存" OnDirectClick="BtnEditQualityInspection_Click" />
            <ext:Button ID="CanelSave" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
</body>
</html>
