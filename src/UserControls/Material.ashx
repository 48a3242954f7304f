<%@ WebHandler Language="C#" Class="ALSAREL.Site.UserControls.Material" %>
