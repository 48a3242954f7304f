<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AppendPropertyIndex.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.AppendProperty.AppendPropertyIndex" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>附加属性</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Toolbar ID="tbFunction" runat="server">
            <ext:Button ID="btnAddFunction" runat="server" Text="新增功能" Handler="editFunction(true)" />
            <ext:Button ID="btnEditFunction" runat="server" Text="编辑功能" Handler="if (window.selFunc) App.direct.EditFunction(selFunc); else alert('请选择一个功能');" />
            <ext:Button ID="btnDeleteFunction" runat="server" Text="删除功能" Handler="if (window.selFunc && confirm('删除功能将同时删除其全部附加属性，确定？')) App.direct.DeleteFunction(selFunc).then(function () { location.reload(); });" />
        </ext:Toolbar>
        <ext:TreePanel ID="treeFunction" runat="server" Title="功能"
            Listeners-ItemClick-Handler="if (record.data.leaf) { window.selFunc = record.data.id; document.getElementById('frmList').src = 'AppendPropertyList.aspx?FUNC_ID=' + encodeURIComponent(record.data.id); }" />
        <ext:Window ID="winFunction" runat="server" Title="功能" Hidden="true">
            <ext:TextField ID="txtFunctionId" runat="server" FieldLabel="功能ID" />
            <ext:TextField ID="txtFunctionName" runat="server" FieldLabel="功能名称" />
            <ext:TextField ID="txtFunctionRemark" runat="server" FieldLabel="说明" />
            <ext:Button ID="btnSaveFunction" runat="server" Text="保存" OnDirectClick="btnSaveFunction_Click"
                Handler="Ext.net.directEvent('btnSaveFunction', 'Click').then(function () { location.reload(); }); return false" />
        </ext:Window>
        <iframe id="frmList" style="width:100%;height:500px;border:0"></iframe>
    </form>
    <script>
        function editFunction() { ['txtFunctionId', 'txtFunctionName', 'txtFunctionRemark'].forEach(function (id) { document.forms[0].elements[id].value = ''; }); document.getElementById('winFunction').style.display = ''; }
    </script>
</body>
</html>
