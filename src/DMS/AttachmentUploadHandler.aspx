<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AttachmentUploadHandler.aspx.cs" Inherits="DMS.AttachmentUploadHandler" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>附件上传</title></head>
<body>
    <form id="form1" runat="server">
        <p>已上传 <%= Request.Files.Count %> 个文件。</p>
        <script type="text/javascript">
            if (window.parent && window.parent !== window && window.parent.refreshAttachments) { window.parent.refreshAttachments(); }
        </script>
    </form>
</body>
</html>
