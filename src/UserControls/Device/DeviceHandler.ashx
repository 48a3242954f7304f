<%@ WebHandler Language="C#" CodeBehind="DeviceHandler.ashx.cs" Class="ALSAREL.Site.UserControls.Device.DeviceHandler" %>
