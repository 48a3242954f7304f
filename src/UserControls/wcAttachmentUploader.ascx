<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="wcAttachmentUploader.ascx.cs" Inherits="ALSAREL.Site.UserControls.wcAttachmentUploader" %>
<ext:Hidden ID="hidType" runat="server" Text="0" />
<ext:Hidden ID="hidObjectID" runat="server" />
<ext:Button ID="btnFileUpload" runat="server" Text="上传附件" Handler="showAttachmentUpload()" />
<ext:Window ID="winFileUpload" runat="server" Title="上传附件" Hidden="true" Html="<iframe style='width:100%;height:120px;border:0'></iframe>" />
<script type="text/javascript">
    function showAttachmentUpload() {
        var w = document.getElementById('<%= winFileUpload.ClientID %>');
        w.style.display = '';
        w.querySelector('iframe').src = '<%= ResolveUrl("~/DMS/AttachmentUpload.aspx") %>?type=' + encodeURIComponent(document.getElementById('<%= hidType.ClientID %>').value)
            + '&objectId=' + encodeURIComponent(document.getElementById('<%= hidObjectID.ClientID %>').value);
    }
</script>
