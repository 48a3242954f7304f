<%@ WebHandler Language="C#" CodeBehind="WmsStorageManagerService.ashx.cs" Class="ALSAREL.Site.WMS.ashx.WmsStorageManagerService" %>
