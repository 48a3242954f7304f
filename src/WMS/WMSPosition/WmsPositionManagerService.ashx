<%@ WebHandler Language="C#" CodeBehind="WmsPositionManagerService.ashx.cs" Class="ALSAREL.Site.WMS.WMSPosition.WmsPositionManagerService" %>
