<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AttachmentUpload.aspx.cs" Inherits="DMS.AttachmentUpload" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>附件上传</title></head>
<body>
    <form id="form1" runat="server"></form>
    <form method="post" enctype="multipart/form-data"
        action="AttachmentUploadHandler.aspx?type=<%= HttpUtility.UrlEncode(type) %>&amp;objectId=<%= HttpUtility.UrlEncode(objectId) %>">
        <input type="file" name="files" multiple="multiple" />
        <input type="submit" value="上传" />
    </form>
</body>
</html>
