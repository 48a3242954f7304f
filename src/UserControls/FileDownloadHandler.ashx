<%@ WebHandler Language="C#" CodeBehind="FileDownloadHandler.ashx.cs" Class="ALSAREL.Site.UserControls.FileDownloadHandler" %>
