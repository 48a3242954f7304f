<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Menu.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.MenuManagement.Menu" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>菜单管理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdD_PARENTID" runat="server" />
        <ext:Hidden ID="hdD_MENUID" runat="server" />
        <ext:Hidden ID="hidIconName" runat="server" />
        <ext:Hidden ID="hidMenuId" runat="server" />
        <ext:Hidden ID="hidParentId" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button ID="btnButtons" runat="server" Text="页面按钮" Handler="doButtons()" />
        <ext:TreePanel ID="treeNodeConfigList" runat="server" Title="菜单"
            Listeners-ItemClick-Handler="window.selNode=record.data;Ext.net.directEvent('treeNodeConfigList','Select',{MENU_ID:record.data.id});">
            <ext:TreeStore ID="treeStore" runat="server" />
            <ext:Model ID="Model2" runat="server" />
            <ext:TreeColumn ID="TreeColumn1" runat="server" Text="菜单" DataIndex="text" />
            <ext:Column ID="Column1" runat="server" Text="链接" DataIndex="NAVIGATE_URL" />
            <ext:Column ID="Column2" runat="server" Text="顺序" DataIndex="SEQ" />
            <ext:CheckColumn ID="Column8" runat="server" Text="启用" DataIndex="ENABLE" />
            <ext:TreeView ID="TreeView1" runat="server" Listeners-Drop-Handler="var r = data.records[0].data, o = overModel.data; App.direct.ChangeSeq(r.id, o.id, dropPosition, r.PARENT_ID, dropPosition == 'append' ? o.id : o.PARENT_ID, +r.SEQ, +o.SEQ).then(function () { location.reload(); });" />
            <ext:DirectEvent runat="server" Name="Select" OnEvent="RowSelect">
                <ext:Parameter runat="server" Name="MENU_ID" Value="record.data.id" Mode="Raw" />
            </ext:DirectEvent>
        </ext:TreePanel>
        <ext:Panel ID="pnlMenuDetail" runat="server" Title="菜单信息" Hidden="true">
            <ext:FormPanel ID="fplDetail" runat="server">
                <ext:TextField ID="txtMenuName" runat="server" FieldLabel="菜单名称" AllowBlank="false" />
                <ext:TextField ID="txtMenuTitle" runat="server" FieldLabel="菜单标题" />
                <ext:TextArea ID="txtMenuUrl" runat="server" FieldLabel="链接地址" />
                <ext:SelectBox ID="sbxType" runat="server" FieldLabel="打开方式">
                    <ext:ListItem runat="server" Text="标签页" Value="0" />
                    <ext:ListItem runat="server" Text="新窗口" Value="1" />
                </ext:SelectBox>
                <ext:Checkbox ID="cbxEnabled" runat="server" BoxLabel="启用" Checked="true" />
                <ext:Panel ID="pnlIcon" runat="server" Title="图标">
                    <img id="images" runat="server" alt="" />
                    <ext:Label ID="lblName" runat="server" />
                    <ext:Button ID="btnChooseIcon" runat="server" Text="选择图标" OnDirectClick="CreateChooser" />
                </ext:Panel>
                <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
            </ext:FormPanel>
        </ext:Panel>
        <ext:Menu ID="menuRight" runat="server" />
        <iframe id="popup" style="width:100%;height:500px;border:0;display:none"></iframe>
    </form>
    <script>
        // 点击行选中/取消选中；selectedRecords() 取选中行的数据
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        function selectedRecords() { return [].map.call(document.querySelectorAll('tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        // 弹出页面（框架内），子页面以 window.parent.window.App.topWindow.close() 关闭
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; if (window.afterPopup) afterPopup(); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
    </script>
    <script>
        function afterPopup() { }
        function show() { document.getElementById('pnlMenuDetail').style.display = ''; }
        // 新增：在所选菜单下新建
        function doAdd() { var n = window.selNode || { id: '100000' }; document.getElementById('hidMenuId').value = ''; document.getElementById('hidParentId').value = n.id; show(); }
        function doEdit() { if (!window.selNode) alert('请先选择菜单'); else show(); }
        function doDelete() { var n = window.selNode; if (n && n.id != '100000' && confirm('确定删除菜单“' + n.text + '”及其下级？')) App.direct.DelNode(n.id).then(function () { location.reload(); }); }
        function doButtons() { var n = window.selNode; if (!n || n.id == '100000') { alert('请先选择菜单'); return; } popup('ButtonList.aspx?ID=' + encodeURIComponent(n.id)); }
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('[id$="gridIcons"] tr[data-record]'); if (tr) chooseIcon(JSON.parse(tr.dataset.record).name); });
        function chooseIcon(name) { document.getElementById('hidIconName').value = name; document.getElementById('images').src = '../../Themes/Images/' + name; }
    </script>
</body>
</html>
