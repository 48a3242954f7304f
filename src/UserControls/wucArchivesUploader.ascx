<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="wucArchivesUploader.ascx.cs" Inherits="ALSAREL.Site.UserControls.wucArchivesUploader" %>
<ext:Hidden ID="hidType" runat="server" Text="0" />
<ext:Hidden ID="hidObjectID" runat="server" />
<ext:Button ID="btnFileUpload" runat="server" Text="上传档案" Handler="showArchivesUpload()" />
<ext:Window ID="winFileUpload" runat="server" Title="上传档案" Hidden="true" Html="<iframe style='width:100%;height:300px;border:0'></iframe>" />
<script type="text/javascript">
    function showArchivesUpload() {
        var w = document.getElementById('<%= winFileUpload.ClientID %>');
        w.style.display = '';
        w.querySelector('iframe').src = '<%= ResolveUrl("~/WIS/UploadArchives.aspx") %>?objectId=' + encodeURIComponent(document.getElementById('<%= hidObjectID.ClientID %>').value);
    }
</script>
