<%@ WebHandler Language="C#" CodeBehind="UnitSettingService.ashx.cs" Class="ALSAREL.Site.WMS.Unit.UnitSettingService" %>
