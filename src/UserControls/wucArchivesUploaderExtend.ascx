<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="wucArchivesUploaderExtend.ascx.cs" Inherits="ALSAREL.Site.UserControls.wucArchivesUploaderExtend" %>
<ext:Hidden ID="hidObjectID" runat="server" />
<ext:Hidden ID="hdnPackageName" runat="server" />
<ext:GridPanel ID="gpnlAcrhives" runat="server" Title="电子档案">
    <ext:Toolbar ID="tbArchives" runat="server">
        <ext:Button ID="btnFileUpload" runat="server" Text="上传档案" OnDirectClick="Show" />
        <ext:Button ID="btnFileUpload2" runat="server" Text="上传档案" OnDirectClick="Show" />
    </ext:Toolbar>
    <ext:Store ID="sreArchives" runat="server" OnReadData="BindArchives" PageSize="20">
        <ext:ModelField Name="pf_id" runat="server" />
        <ext:ModelField Name="material_id" runat="server" />
        <ext:ModelField Name="version" runat="server" />
        <ext:ModelField Name="typeid" runat="server" />
        <ext:ModelField Name="isdefault" runat="server" />
        <ext:ModelField Name="path" runat="server" />
        <ext:ModelField Name="create_username" runat="server" />
        <ext:ModelField Name="create_time" runat="server" />
    </ext:Store>
    <ext:Column runat="server" DataIndex="version" Text="版本" />
    <ext:Column runat="server" DataIndex="typeid" Text="类型（1 产品图档 2 操作说明 3 检验说明）" />
    <ext:Column runat="server" DataIndex="isdefault" Text="默认" />
    <ext:Column runat="server" DataIndex="create_username" Text="上传人" />
    <ext:Column runat="server" DataIndex="create_time" Text="上传时间" />
    <ext:ImageCommandColumn ID="colDelete" runat="server" Text="删除" />
    <ext:GridView ID="GridView1" runat="server" />
    <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
</ext:GridPanel>
<ext:Window ID="winFileUpload" runat="server" Title="上传档案" Hidden="true" />
<script type="text/javascript">
    // 档案上传窗口：产品档案在 WIS/UploadArchives 页维护
    window.ShowwinFileUpload = function (objectId, appPath) {
        var w = document.getElementById('<%= winFileUpload.ClientID %>');
        w.innerHTML = '<iframe style="width:100%;height:300px;border:0" src="' + (appPath == '/' ? '' : appPath) + '/WIS/UploadArchives.aspx?objectId='
            + encodeURIComponent(objectId) + '"></iframe>';
        w.style.display = '';
    };
</script>
