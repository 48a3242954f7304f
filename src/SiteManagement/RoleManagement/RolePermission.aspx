<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RolePermission.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.RoleManagement.RolePermission" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>角色权限</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidRoleId" runat="server" />
        <ext:Hidden ID="hidTreeId" runat="server" />
        <ext:Hidden ID="hidParentTreeId" runat="server" />
        <ext:TreePanel ID="treeNodeConfigList" runat="server" Title="菜单与按钮权限">
            <ext:TreeStore ID="treeStore" runat="server" />
            <ext:Model ID="modelPermission" runat="server" />
        </ext:TreePanel>
        <ext:Button ID="btnSaveMenu" runat="server" Text="保存菜单权限" Handler="App.direct.SaveNode(JSON.stringify(checkedIds('treeNodeConfigList'))).then(function(ok){alert(ok?'保存成功':'保存失败');})" />
        <ext:TreePanel ID="treeNodeTree" runat="server" Title="层级树" Listeners-ItemClick-Handler="selectTree(record.data);" />
        <ext:Button ID="btnAddTree" runat="server" Text="新增层级树" Handler="editTree(null)" />
        <ext:Button ID="btnEditTree" runat="server" Text="编辑层级树" Handler="if(window.selTree)App.direct.EditTree(window.selTree.id);" />
        <ext:Button ID="btnDeleteTree" runat="server" Text="删除层级树" Handler="if(window.selTree&&confirm('确定删除？'))App.direct.DeleteTree(window.selTree.id);" />
        <ext:Panel ID="panelTree" runat="server" Title="层级树权限">
            <ext:TreePanel ID="treeNodeTreeRoleConfig" runat="server">
                <ext:TreeStore ID="treeStore1" runat="server" />
                <ext:Model ID="model1" runat="server" />
            </ext:TreePanel>
            <ext:Button ID="btnSaveNodeTree" runat="server" Text="保存层级树权限" Handler="App.direct.SaveNodeTree(JSON.stringify(checkedIds('treeNodeTreeRoleConfig'))).then(function(ok){alert(ok?'保存成功':'保存失败');})" />
        </ext:Panel>
        <ext:Menu ID="menuRight" runat="server" />
        <ext:Window ID="winTree" runat="server" Title="层级树定义" Hidden="true">
            <ext:FormPanel ID="treeForm" runat="server">
                <ext:TextField ID="txtTreeId" runat="server" FieldLabel="编号（7位）" />
                <ext:TextField ID="txtTreeName" runat="server" FieldLabel="名称" />
                <ext:ComboBox ID="cbTreeType" runat="server" FieldLabel="类型">
                    <ext:ListItem runat="server" Text="数据层级" Value="1" />
                    <ext:ListItem runat="server" Text="其他" Value="0" />
                </ext:ComboBox>
                <ext:TextField ID="txtRootId" runat="server" FieldLabel="根节点ID" />
                <ext:TextField ID="txtRootName" runat="server" FieldLabel="根节点名称" />
                <ext:TextArea ID="txtTreeContent" runat="server" FieldLabel="节点查询（节点ID, 上级ID, 名称）" />
                <ext:Button ID="btnSaveTree" runat="server" Text="保存" OnDirectClick="btnSaveTree_Event" />
                <ext:Button ID="btnCloseTree" runat="server" Text="关闭" Handler="document.getElementById('winTree').style.display='none'" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        window.refreshTree = function () { location.reload(); };
        function checkedIds(tree) { return [].map.call(document.querySelectorAll('input[name="' + tree + '_checked"]:checked'), function (c) { return c.value; }); }
        function selectTree(d) {
            window.selTree = d;
            document.getElementById('hidParentTreeId').value = d.id;
            if (d.id != '100000') App.direct.GetTreeNode(d.id, d.text, d.TREE_CONTENT, d.ROOT_ID, d.ROOT_NAME);
        }
        function editTree() { document.getElementById('winTree').style.display = ''; }
    </script>
</body>
</html>
