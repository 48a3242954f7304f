<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ButtonForm.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.MenuManagement.ButtonForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>页面按钮</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidPageControlId" runat="server" />
        <ext:Hidden ID="hidIconName" runat="server" />
        <ext:FormPanel ID="frmPageControl" runat="server" Title="页面按钮">
            <ext:TextField ID="txtButtonName" runat="server" FieldLabel="按钮名称" AllowBlank="false" />
            <ext:TextField ID="txtButtonCode" runat="server" FieldLabel="按钮编号" />
            <ext:SelectBox ID="sbxButtonPosition" runat="server" FieldLabel="位置" DisplayField="Text" ValueField="Value">
                <ext:Store ID="PositionStore" runat="server">
                    <ext:ModelField runat="server" Name="Text" />
                    <ext:ModelField runat="server" Name="Value" />
                </ext:Store>
            </ext:SelectBox>
            <img id="images" runat="server" alt="" />
            <ext:Label ID="lblName" runat="server" />
            <ext:Button ID="Button1" runat="server" Text="选择图标" OnDirectClick="CreateChooser" />
            <ext:NumberField ID="nfldButtonSeq" runat="server" FieldLabel="顺序" />
            <ext:TextField ID="txtButtonAction" runat="server" FieldLabel="点击脚本" />
            <ext:TextField ID="txtButtonRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
    <script>
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('[id$="gridIcons"] tr[data-record]'); if (tr) chooseIcon(JSON.parse(tr.dataset.record).name); });
        function chooseIcon(name) { document.getElementById('hidIconName').value = name; document.getElementById('images').src = '../../Themes/Images/' + name; }
    </script>
</body>
</html>
